/*
 * Layout that holds a grouped side menu and uses the scoped UI state service. It clears the
 * breadcrumb whenever its parameters are set. Pages then store their own breadcrumb and call
 * Refresh so the layout redraws.
 */
using Microsoft.AspNetCore.Components;
using Web.Models;
using Web.Services;

namespace Web.Components.Layout;

public sealed partial class MainLayout : LayoutComponentBase
{
    [Inject] public IUIStateService UIStateService { get; set; } = null!;

    /// <summary>
    /// Each entry gives a relative route, a label and an icon class.
    /// </summary>
    private readonly List<MenuGroup> _menu =
    [
        new("Operations", [new("transactions", "Transactions", "fa fa-file-invoice")]),
        new("Fleet",
        [
            new("vessels", "Vessels", "fa fa-ship"),
            new("vessel-types/new", "New Vessel Type", "fa fa-plus")
        ]),
        new("Setup",
        [
            new("ports", "Ports", "fa fa-anchor"),
            new("exchange-rates", "Exchange Rates", "fa fa-money-bill"),
            new("settings", "Settings", "fa fa-gear")
        ])
    ];

    protected override void OnParametersSet()
    {
        // A new page is on screen: it sets its own breadcrumb.
        UIStateService.Remove(GlobalConstants.Breadcrumb);
    }

    /// <summary>
    /// Public so pages can ask the layout to redraw after they change shared state.
    /// </summary>
    public void Refresh() => StateHasChanged();
}
