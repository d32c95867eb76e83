/*
 * Renders the shared drop-down and pagination controls alone, on a plain bUnit context with no
 * services or database, and checks what each hands to its callback when its elements change.
 */
using Bunit;
using Web.Components.Bases.Containers.Paginations;
using Web.Components.Bases.Containers.Tables;
using Web.Components.Bases.Inputs.DropDowns;

namespace Web.Tests;

public sealed class BaseControlTests : BunitContext
{
    [Fact]
    public void Drop_down_hands_on_the_chosen_option_and_refuses_an_unknown_value()
    {
        Option? chosen = null;
        var cut = Render<BaseDropDown>(p => p
            .Add(x => x.Name, "Vessel")
            .Add(x => x.Options, [new("1", "MV Bonny Star"), new("2", "MV Niger Swift")])
            .Add(x => x.ValueChanged, (Option option) => chosen = option));

        cut.Find("select").Change("2");
        Assert.Equal(new Option("2", "MV Niger Swift"), chosen);

        // A value missing from Options makes Change throw ArgumentException, and the message names
        // both the value and the control's Name.
        var refused = Assert.Throws<ArgumentException>(() => cut.Find("select").Change("9"));
        Assert.Equal("9 is not a valid value for Vessel", refused.Message);
    }

    [Fact]
    public void Pagination_shows_the_range_and_reports_page_and_size_changes()
    {
        var reported = new List<TableInfo>();
        var cut = Render<BasePagination>(p => p
            .Add(x => x.PageSize, 10)
            .Add(x => x.ItemsCount, 25)
            .Add(x => x.Callback, (TableInfo info) => reported.Add(info)));
        // 25 items at 10 per page give 3 pages, because 25 / 10 is rounded up.
        Assert.Contains("of 3", cut.Markup);
        Assert.Contains("1 - 10 of 25 items", cut.Markup);

        var inputs = cut.FindAll("input");
        // Page 4 lies beyond the 3 pages and "none" is not a size, so neither is reported; only
        // page 3 at size 10 and "All", which reports page 1 at int.MaxValue, reach the callback.
        inputs[0].Change("4");
        inputs[0].Change("3");
        cut.FindAll("input")[1].Change("All");
        cut.FindAll("input")[1].Change("none");

        Assert.Equal([(3, 10), (1, int.MaxValue)], reported.Select(x => (x.Page, x.PageSize)));
    }
}
