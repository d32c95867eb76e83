/*
 * Serves the /vessels page, setting a breadcrumb and then loading vessels from the injected query
 * handler for rendering.
 */
using Application.Features.Vessels.Queries;
using Domain.Features.Vessels;
using Microsoft.AspNetCore.Components;
using Web.Components.Bases.Buttons;
using Web.Components.Layout;

namespace Web.Components.Features.Vessels;

[StreamRendering(true)]
[Route("/vessels")]
public sealed partial class VesselListComponent : BaseLayout
{
    [Inject] private GetVesselsQueryHandler GetVesselsQueryHandler { get; set; }

    /// <summary>
    /// Starts empty so the first streamed render, made while the query is still awaited, has a
    /// list.
    /// </summary>
    private List<Vessel> _vessels = [];
    protected override async Task OnInitializedAsync()
    {
        var breadcrumb = new Dictionary<string, string>
        {
            { "#", "Vessels" }
        };

        SetBreadcrumb(breadcrumb);

        var vesselsResult = await GetVesselsQueryHandler.HandleAsync();
        _vessels = vesselsResult.Value;
    } // END OF METHOD
}
