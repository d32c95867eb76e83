/*
 * Drop-down that selects one Option from Options, each having a Value and display Text. On a
 * change event, OnValueChanged looks up the option whose Value matches the chosen string, stores
 * it and passes it to ValueChanged.
 */
using Microsoft.AspNetCore.Components;
using System.Linq;

namespace Web.Components.Bases.Inputs.DropDowns;

public sealed partial class BaseDropDown : ComponentBase
{
    [Parameter] public Option Option { get; set; }
    [Parameter] public List<Option> Options { get; set; } = new();
    [Parameter] public string Value { get; set; } = string.Empty;
    [Parameter] public string Placeholder { get; set; } = string.Empty;
    [Parameter] public string CssClass { get; set; } = "form-select";
    [Parameter] public required string Name { get; set; }
    [Parameter] public EventCallback<Option> ValueChanged { get; set; }

    public void SetPlaceholder(string placeholder)
    {
        Placeholder = placeholder;
    }

    public void SetOption(Option option)
    {
        Option = option;
    }

    private Task OnValueChanged(ChangeEventArgs changeEventArgs)
    {
        var value = changeEventArgs.Value.ToString();
        // Exact, case-sensitive string match; if several options share a Value, the first one is
        // taken.
        Option = Options.FirstOrDefault(x => x.Value == value);
        if(Option is not null)
        {
            return ValueChanged.InvokeAsync(Option);
        }

        // A value that matches no option throws with the component's Name in the message, and
        // ValueChanged is not raised.
        throw new ArgumentException(value + " is not a valid value for " + Name);
    }
}

public sealed record Option(string Value, string Text);
