/*
 * Parameters for a modal dialog: a title, body content, OK button text that defaults to OK, and
 * confirm and close callbacks that the parent must supply.
 */
using Microsoft.AspNetCore.Components;

namespace Web.Components.Bases.Containers.Modals;

public sealed partial class Modal : ComponentBase
{
    [Parameter] public string Title { get; set; } = string.Empty;
    [Parameter] public RenderFragment? Content { get; set; }
    [Parameter] public string OkButtonText { get; set; } = "OK";
    [Parameter] public Action OnOK { get; set; } = null!;
    [Parameter] public Action OnClose { get; set; } = null!;
}
