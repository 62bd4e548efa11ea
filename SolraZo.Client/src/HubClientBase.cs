using Microsoft.AspNetCore.SignalR.Client;

namespace SolraZo.Client;

/// <summary>
/// Holds the SignalR connection of a typed hub client and starts it on demand.
/// </summary>
public abstract class HubClientBase
{
    protected HubClientBase(Uri uri) : this(new HubConnectionBuilder().WithUrl(uri).Build())
    {
    }

    protected HubClientBase(string url) : this(new HubConnectionBuilder().WithUrl(url).Build())
    {
    }

    /// <summary>
    /// The connection is taken as it is; EnsureConnected starts it when needed.
    /// </summary>
    protected HubClientBase(HubConnection connection)
    {
        Connection = connection;
    }

    protected HubConnection Connection { get; }

    /// <summary>
    /// Starts the connection when it is disconnected; a connection already up is left alone.
    /// </summary>
    protected async Task EnsureConnected()
    {
        if (Connection.State == HubConnectionState.Disconnected)
            await Connection.StartAsync();
    }
}
