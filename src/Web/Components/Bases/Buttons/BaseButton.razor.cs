/*
 * Holds a button's label, CSS class and click action; Click runs the OnClick action when one is
 * set and does nothing otherwise.
 */
using Microsoft.AspNetCore.Components;

namespace Web.Components.Bases.Buttons;

public sealed partial class BaseButton : ComponentBase
{
    [Parameter] public string Label { get; set; } = "Button";
    [Parameter] public string CssClass { get; set; } = string.Empty;
    [Parameter] public Action OnClick { get; set; }

    public void SetLabel(string value)
    {
        Label = value;
    }

    public void Click()
    {
        OnClick?.Invoke();
    }
}
