/*
 * Defines the MatBlazor theme colors and registers the MatBlazor and toaster services. The toaster
 * allows duplicate messages, puts the newest on top and shows a close button.
 */
using MatBlazor;
using Microsoft.Extensions.DependencyInjection;

namespace SolraZo.BlazorApp;

public static class Startup
{
    public static MatTheme Theme { get; } = new()
    {
        Primary = "#0288d1",
        Background = "#fafafa",
        Surface  ="#ffffff"
    };
    public static void ConfigServices(IServiceCollection services)
    {
        services.AddMatBlazor();
        services.AddMatToaster(config =>
        {
            config.PreventDuplicates = false;
            config.NewestOnTop = true;
            config.ShowCloseButton = true;
        });
    }
}
