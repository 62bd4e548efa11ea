/*
 * An empty component class with no members or rendering; the file holds only namespace imports and
 * this class.
 */
using System.Net.Http;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.JSInterop;
using SolraZo.BlazorApp;
using SolraZo.BlazorApp.Management;
using Microsoft.AspNetCore.Components;
using MatBlazor;

namespace SolraZo.BlazorApp.Management
{
    public class _Imports : ComponentBase
    {
    }
}
