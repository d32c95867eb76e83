/*
 * Tracks the current page and page size for ItemsCount items and reports each accepted change to
 * the parent through Callback as a TableInfo. OnParametersSet recomputes the page count, which
 * OnPageChange uses to reject out-of-range pages, and a page-size change returns to page 1.
 */
using Microsoft.AspNetCore.Components;
using Web.Components.Bases.Containers.Tables;

namespace Web.Components.Bases.Containers.Paginations;

public sealed partial class BasePagination : ComponentBase
{
    [Parameter] public int Page { get; set; } = 1;
    [Parameter] public int PageSize { get; set; }
    [Parameter] public int ItemsCount { get; set; }
    [Parameter] public EventCallback<TableInfo> Callback { get; set; }

    private int _pageCount;

    /// <summary>
    /// The 1-based index of the first item on the page, e.g. Page 3 with PageSize 10 gives 21.
    /// </summary>
    private int StartItem => ((Page - 1) * PageSize) + 1;
    /// <summary>
    /// Clamped to ItemsCount so the last page ends at the final item, e.g. 25 items, page 3, size
    /// 10 gives 25.
    /// </summary>
    private int EndItem => Math.Min(StartItem + PageSize - 1, ItemsCount);

    protected override void OnParametersSet()
    {
        // Rounds up so a partial last page counts: 25 items at size 10 gives 3 pages.
        _pageCount = (int)Math.Ceiling((double)ItemsCount / PageSize);
    }

    private async void OnPageChange(ChangeEventArgs e)
    {
        if (int.TryParse(e.Value?.ToString(), out int page))
        {
            if (page> 0 && page <= _pageCount)
            {
                Page = page;
                await Callback.InvokeAsync(new TableInfo { Page = Page, PageSize = PageSize });
            }
        }
    }

    private async void OnPageSizeChange(ChangeEventArgs e)
    {
        bool isValid = true;
        string pageSizeStr = e.Value.ToString();

        if (pageSizeStr.Equals("All", StringComparison.OrdinalIgnoreCase))
        {
            // "All" becomes int.MaxValue so a single page covers every item.
            PageSize = int.MaxValue;
        }
        else
        {
            if (int.TryParse(pageSizeStr, out int pageSize) && pageSize > 0)
            {
                PageSize = pageSize;
            }
            else
            {
                // Non-numeric or non-positive sizes leave both Page and PageSize unchanged and
                // raise no callback.
                isValid = false;
            }
        }

        if (isValid)
        {
            Page = 1;
            await Callback.InvokeAsync(new TableInfo { Page = Page, PageSize = PageSize });
        }
    }
}
