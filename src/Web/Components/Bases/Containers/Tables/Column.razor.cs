/*
 * Describes one table column: a name, a header title, CSS classes for the header and the cells,
 * and cell content, with the row's item supplied as a cascading value.
 */
using Microsoft.AspNetCore.Components;

namespace Web.Components.Bases.Containers.Tables;

public sealed partial class Column<TItem> : ComponentBase
{
    [CascadingParameter] public TItem Item { get; set; }
    [Parameter] public string Name { get; set; } = string.Empty;
    [Parameter] public string Title { get; set; } = string.Empty;
    [Parameter] public string ColumnCssClass { get; set; } = string.Empty;
    [Parameter] public string CellCssClass { get; set; } = string.Empty;
    [Parameter] public RenderFragment ChildContent { get; set; }
}
