/*
 * Serves the ports page, a server-interactive Blazor component at /ports. On first load it sets
 * the breadcrumb and fetches the port list once through the query handler. It renders the list as
 * a table with a running number, a Name column and an Actions column holding an Edit button. The
 * list changes only during initialisation.
 */
using Application.Features.Ports.Queries;
using Domain.Features.Ports;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Web.Components.Bases.Buttons;
using Web.Components.Bases.Containers.Tables;
using Web.Components.Layout;
using Web.Models.Views;

namespace Web.Components.Features.Ports;

[StreamRendering]
[Route("/ports")]
[PortListComponent.InteractiveServerRenderModeAttribute]
public sealed class PortListComponent : BaseLayout
{
    #region Properties and Injects

    /// <summary>
    /// Replaced by the fetched list during initialisation. The S/N column numbers rows by their
    /// position here.
    /// </summary>
    private List<Port> _ports = new List<Port>();

    [Inject]
    private GetPortsQueryHandler GetPortsQueryHandler { get; set; } = null!;

    #endregion

    protected override async Task OnInitializedAsync()
    {
        Dictionary<string, string> links = new Dictionary<string, string> { { "#", "Ports" } };
        SetBreadcrumb(links);

        // The query takes no argument and returns a result whose Value is used as the whole list.
        var portResult = await GetPortsQueryHandler.HandleAsync();

        _ports = portResult.Value!;
    }

    /// <summary>
    /// The sequence numbers are Blazor's diff keys for each call site. The table is wrapped in two
    /// styled divs.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "mb-4");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "px-0 pt-0 pb-2");

        builder.OpenComponent<BaseTable<Port>>(4);
        builder.AddComponentParameter(5, "Items", _ports);
        // context is the Port for the row being rendered.
        builder.AddComponentParameter(6, "Columns", (RenderFragment<Port>)(context => rowBuilder =>
        {
            rowBuilder.OpenComponent<Column<Port>>(7);
            rowBuilder.AddComponentParameter(8, "Title", "S/N");
            // Numbers rows from 1 by position in _ports, found by a linear IndexOf for each row.
            rowBuilder.AddComponentParameter(9, "ChildContent", (RenderFragment)(cellBuilder => cellBuilder.AddContent(10, _ports.IndexOf(context) + 1)));
            rowBuilder.CloseComponent();
            rowBuilder.AddMarkupContent(11, "\r\n                ");

            rowBuilder.OpenComponent<Column<Port>>(12);
            rowBuilder.AddComponentParameter(13, "Title", "Name");
            rowBuilder.AddComponentParameter(14, "Name", "Name");
            rowBuilder.CloseComponent();
            rowBuilder.AddMarkupContent(15, "\r\n                ");

            rowBuilder.OpenComponent<Column<Port>>(16);
            rowBuilder.AddComponentParameter(17, "Title", "Actions");
            rowBuilder.AddComponentParameter(18, "ChildContent", (RenderFragment)(cellBuilder =>
            {
                cellBuilder.OpenComponent<BaseButton>(19);
                cellBuilder.AddComponentParameter(20, "CssClass", "btn btn-default");
                cellBuilder.AddComponentParameter(21, "Label", "Edit");
                cellBuilder.AddComponentParameter(22, "OnClick", new Action(() => { }));
                cellBuilder.CloseComponent();
            }));
            rowBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();
    }

    private sealed class InteractiveServerRenderModeAttribute : RenderModeAttribute
    {
        public override IComponentRenderMode Mode => RenderMode.InteractiveServer;
    }
}
