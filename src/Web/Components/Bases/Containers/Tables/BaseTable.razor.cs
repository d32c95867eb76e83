/*
 * Generic table that renders Items through the Columns template and keeps the current page and
 * page size in a TableInfo. OnInitialized converts the PageSize text parameter to a number once,
 * and OnPageChange only records the new page.
 */
using Microsoft.AspNetCore.Components;

namespace Web.Components.Bases.Containers.Tables;

[CascadingTypeParameter(nameof(TItem))]
public sealed partial class BaseTable<TItem> : ComponentBase
{
    [Parameter] public IList<TItem> Items { get; set; }
    [Parameter] public RenderFragment<TItem> Columns { get; set; }
    [Parameter] public string PageSize { get; set; } = "10";
    [Parameter] public bool ShowsPagination { get; set; }

    private TableInfo _tableInfo = new() { Page = 1, PageSize = 10 };

    protected override void OnInitialized()
    {
        // "All", in any letter case, maps to int.MaxValue; any other text that is not a positive
        // integer throws during initialization.
        _tableInfo.PageSize = PageSize.Equals("All", StringComparison.OrdinalIgnoreCase)
            ? int.MaxValue
            : int.TryParse(PageSize, out var size) && size > 0 ? size : throw new ArgumentException("Invalid page size");
    }

    private void OnPageChange(int page)
    {
        _tableInfo.Page = page;
    }
}

public struct TableInfo
{
    public int Page { get; set; }
    public int PageSize { get; set; }
}
