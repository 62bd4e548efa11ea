// Stand-in for MatBlazor (not served by any registry here): the dialog service, the toaster's
// configuration and their registration.
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;

namespace MatBlazor;

public interface IMatDialogService
{
    Task AlertAsync(string message);
}

/// <summary>
/// Shows alerts as the browser's alert().
/// </summary>
public class MatDialogService(IJSRuntime jsRuntime) : IMatDialogService
{
    public async Task AlertAsync(string message) => await jsRuntime.InvokeVoidAsync("alert", message);
}

public class MatToasterConfiguration
{
    public bool PreventDuplicates { get; set; }
    public bool NewestOnTop { get; set; }
    public bool ShowCloseButton { get; set; }
}

public static class MatBlazorServiceCollectionExtensions
{
    public static IServiceCollection AddMatBlazor(this IServiceCollection services) =>
        services.AddScoped<IMatDialogService, MatDialogService>();

    public static IServiceCollection AddMatToaster(this IServiceCollection services, Action<MatToasterConfiguration> configure)
    {
        var configuration = new MatToasterConfiguration();
        configure(configuration);
        return services.AddSingleton(configuration);
    }
}
