#!/usr/bin/env bash
# Starts the admin hub stand-in on https://localhost:7022 and the site on http://localhost:5000;
# the stand-in stops when the site stops.
set -euo pipefail
cd "$(dirname "$0")"
dotnet dev-certs https --trust || true
export SSL_CERT_DIR="$HOME/.aspnet/dev-certs/trust:/usr/lib/ssl/certs"
dotnet build SolraZo.BlazorHost
dotnet build stubs/AdminHubServer
dotnet run --no-build --project stubs/AdminHubServer &
hub=$!
trap 'kill $hub 2>/dev/null' EXIT
dotnet run --no-build --project SolraZo.BlazorHost --urls http://localhost:5000
