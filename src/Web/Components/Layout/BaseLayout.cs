/*
 * Base for components that store a breadcrumb in the shared UI state and build absolute URLs from
 * relative paths.
 */
using Microsoft.AspNetCore.Components;
using Web.Models;
using Web.Services;

namespace Web.Components.Layout;

public abstract class BaseLayout : ComponentBase
{
    [Inject] private NavigationManager Navigation { get; set; } = null!;
    [Inject] private IUIStateService UIState { get; set; } = null!;
    [CascadingParameter] private MainLayout? Layout { get; set; }

    protected void SetBreadcrumb(Dictionary<string, string> links)
    {
        UIState.Add(GlobalConstants.Breadcrumb, links);
        // Refresh makes the cascading layout redraw with the new breadcrumb. The call is skipped
        // when no MainLayout cascades.
        Layout?.Refresh();
    }

    protected string GetFileUrl(string path) => Navigation.ToAbsoluteUri(path).ToString();
}
