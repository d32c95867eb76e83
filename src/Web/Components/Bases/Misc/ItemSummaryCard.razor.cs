/*
 * Renders the list of item summaries passed in by the parent, which is empty by default.
 */
using Microsoft.AspNetCore.Components;
using Web.Models.Views;

namespace Web.Components.Bases.Misc;

public sealed partial class ItemSummaryCard : ComponentBase
{
    [Parameter] public List<ItemSummary> Items { get; set; } = [];
}
