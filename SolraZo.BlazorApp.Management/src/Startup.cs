/*
 * Registers the management app's services. These are browser local storage, a transient admin hub
 * client pointed at hubs/adminhub under the server base URI, IAdminHub mapped to that client, and
 * a transient AuthorizationService.
 */
using Blazored.LocalStorage;
using SolraZo.BlazorApp.Management.Services;
using SolraZo.Client;
using SolraZo.Shared;
using SolraZo.Shared.HubSchemas;
using System;
using Microsoft.Extensions.DependencyInjection;
using ViewConstants = SolraZo.Shared.ViewConstants;

namespace SolraZo.BlazorApp.Management
{
    public static class Startup
    {
        public static void ConfigServices(IServiceCollection services)
        {
            services.AddBlazoredLocalStorage();

            services.AddTransient<AdminHubClient>((_) => new AdminHubClient(
                    new Uri(ViewConstants.ServerBounds.ServerBaseUri, "hubs/adminhub")
                ));

            // IAdminHub resolves through the concrete AdminHubClient registration. Both are
            // transient, so each injection gets a new client.
            services.AddTransient<IAdminHub, AdminHubClient>(sp => sp.GetService<AdminHubClient>());
            services.AddTransient<AuthorizationService>();
        }

    }
}
