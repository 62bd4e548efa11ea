/*
 * Base server address as a string constant and as a Uri.
 */
namespace SolraZo.Shared.ViewConstants;

public static class ServerBounds
{
    public const string Server = "https://localhost:7022/";

    public static Uri ServerBaseUri = new(Server);
}
