/*
 * Code-behind for an alert whose color and dismissibility come from parameters and whose dismissed
 * state stays local.
 */
using Microsoft.AspNetCore.Components;

namespace Web.Components.Bases.Misc;

public sealed partial class Alert : ComponentBase
{
    public enum Color { None, Info, Success, Danger }

    [Parameter] public Color Type { get; set; } = Color.None;
    [Parameter] public string Message { get; set; } = string.Empty;
    [Parameter] public bool IsDismissible { get; set; }

    private bool _isDismissed;

    /// <summary>
    /// For example, Type Danger with IsDismissible set gives "alert alert-danger
    /// alert-dismissible".
    /// </summary>
    private string CssClass => $"alert alert-{Type.ToString().ToLowerInvariant()}{(IsDismissible ? " alert-dismissible" : string.Empty)}";

    protected override void OnParametersSet()
    {
        // Each new set of parameters, such as a fresh message, shows a dismissed alert again.
        _isDismissed = false;
    }

    private void Dismiss()
    {
        _isDismissed = true;
    }
}
