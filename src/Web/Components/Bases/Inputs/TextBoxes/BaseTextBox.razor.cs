/*
 * Text input that holds its Value, placeholder, input type and read-only flag; each change event
 * stores the new text and forwards it to ValueChanged, so a parent can bind to Value.
 */
using Microsoft.AspNetCore.Components;

namespace Web.Components.Bases.Inputs.TextBoxes;

public sealed partial class BaseTextBox : ComponentBase
{
    [Parameter] public string Type { get; set; } = "text";
    [Parameter] public string Value { get; set; } = string.Empty;
    [Parameter] public string Placeholder { get; set; } = string.Empty;
    [Parameter] public bool IsReadOnly { get; set; } = false;
    [Parameter] public string CssClass { get; set; } = "form-control";
    [Parameter] public EventCallback<string> ValueChanged { get; set; }

    public void SetValue(string value)
    {
        Value = value;
    }

    public void SetPlaceholder(string value)
    {
        Placeholder = value;
    }

    private Task OnValueChanged(ChangeEventArgs changeEventArgs)
    {
        // The event value is turned into a string and saved here first, so Value already holds the
        // new text when ValueChanged runs.
        Value = changeEventArgs.Value.ToString();
        return ValueChanged.InvokeAsync(Value);
    }
}
