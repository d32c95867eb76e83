/*
 * Serves the settings page, a server-interactive Blazor component at /settings for viewing and
 * saving one settings record. On first load it fetches the record and copies its Id, cabotage fee
 * percentage and daily rate into SettingsView as strings, which the two text boxes bind to.
 * UpdateSettingsAsync parses those strings back, sends an update command and reports the outcome
 * through Message and Color. An Alert above the Save button displays that outcome.
 */
using Application.Features.Settings.Commands;
using Application.Features.Settings.Queries;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Web.Components.Bases.Buttons;
using Web.Components.Bases.Inputs.TextBoxes;
using Web.Components.Bases.Misc;
using Web.Components.Layout;
using Web.Models.Views;

namespace Web.Components.Features.Settings;

[StreamRendering]
[Route("/settings")]
[SettingsComponent.InteractiveServerRenderModeAttribute]
public sealed class SettingsComponent : BaseLayout
{
    /// <summary>
    /// Status text for the Alert. It stays empty until the first save attempt.
    /// </summary>
    public string Message { get; set; } = string.Empty;
    
    public Alert.Color Color { get; set; }
    /// <summary>
    /// Assigned by reference capture on each render.
    /// </summary>
    public BaseTextBox CabotageFeeInPercentageTextBox { get; set; }
    public BaseTextBox DailyRateTextBox { get; set; }
    /// <summary>
    /// String form of the settings. Id is kept as text too, and UpdateSettingsAsync parses it back.
    /// </summary>
    public SettingsView SettingsView { get; set; }

    [Inject]
    private GetSettingsQueryHandler GetSettingsQueryHandler { get; set; }
    
    [Inject]
    private UpdateSettingsCommandHandler UpdateSettingsCommandHandler { get; set; }
    

    protected override async Task OnInitializedAsync()
    {
        Dictionary<string, string> links = new Dictionary<string, string> { { "#", "Settings" } };
        SetBreadcrumb(links);

        // The view is created before the await, because stream rendering can draw the page while
        // the query is still pending, and BuildRenderTree reads this object's fields. If the query
        // fails, the boxes stay blank.
        SettingsView = new SettingsView();

        var settingsResult = await GetSettingsQueryHandler.HandleAsync();

        if (settingsResult.IsSuccess)
        {
            var settings = settingsResult.Value;

            // The numbers are turned into text with the current culture, and decimal.TryParse
            // reads them back the same way.
            SettingsView = new SettingsView()
            {
                Id = settings!.Id.ToString(),
                CabotageFeeInPercentage = settings!.CabotageFeeInPercentage.ToString(),
                DailyRate = settings!.DailyRate.ToString(),
            };
        }
    }

    private async ValueTask UpdateSettingsAsync()
    {
        // The Id fails to parse when the load did not succeed, so the save stops with "Settings
        // not found." and no command is sent.
        if (!int.TryParse(SettingsView.Id, out var id))
        {
            Color = Alert.Color.Danger;
            Message = "Settings not found.";
            return;
        }

        // One message covers both fields. Because of the short-circuit, the daily rate is parsed
        // only when the fee parses; for example, "12.5" and "abc" give the combined error.
        if (!decimal.TryParse(SettingsView.CabotageFeeInPercentage, out var cabotageFeeInPercentage)
            || !decimal.TryParse(SettingsView.DailyRate, out var dailyRate))
        {
            Color = Alert.Color.Danger;
            Message = "Invalid cabotage fee in percentage or daily rate.";
            return;
        }

        UpdateSettingsCommand settingCommand = new UpdateSettingsCommand
        (
            id,
            cabotageFeeInPercentage,
            dailyRate
        );

        // The progress text is set before the await and is replaced by the error or success text
        // once the handler returns.
        Color = Alert.Color.Info;
        Message = "Updating settings...";

        var result = await UpdateSettingsCommandHandler.HandleAsync(settingCommand);

        if (result.HasError)
        {
            Color = Alert.Color.Danger;
            Message = result.Error!.Description;
            return;
        }

        // The fields keep the saved text. The settings are not reloaded.
        Color = Alert.Color.Success;
        Message = "Successfully updated settings...";
    }

    /// <summary>
    /// The sequence numbers are fixed per call site for Blazor's diff. The Alert uses 26–28 and the
    /// button 23–25, though the Alert comes first in the tree.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "col-4");
        builder.AddMarkupContent(2, "<div class=\"d-flex justify-content-between\"><h5>Settings</h5></div>\n    \n    ");

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "mt-4");

        builder.AddMarkupContent(5, "<label>Cabotage Fee in Percentage</label>\n        ");
        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "mb-3");
        builder.OpenComponent<BaseTextBox>(8);
        builder.AddComponentParameter(9, "Placeholder", "Enter Cabotage Fee in Percentage");
        builder.AddComponentParameter(10, "Value", SettingsView.CabotageFeeInPercentage);
        builder.AddComponentParameter(11, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { SettingsView.CabotageFeeInPercentage = value; }));
        builder.AddComponentReferenceCapture(12, reference => CabotageFeeInPercentageTextBox = (BaseTextBox)reference);
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(13, "\n\n        ");

        builder.AddMarkupContent(14, "<label>Daily Rate</label>\n        ");
        builder.OpenElement(15, "div");
        builder.AddAttribute(16, "class", "mb-3");
        builder.OpenComponent<BaseTextBox>(17);
        builder.AddComponentParameter(18, "Placeholder", "Enter Daily Rate");
        builder.AddComponentParameter(19, "Value", SettingsView.DailyRate);
        builder.AddComponentParameter(20, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { SettingsView.DailyRate = value; }));
        builder.AddComponentReferenceCapture(21, reference => DailyRateTextBox = (BaseTextBox)reference);
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(22, "\n\n        ");

        builder.OpenComponent<Alert>(26);
        builder.AddComponentParameter(27, "Type", Color);
        builder.AddComponentParameter(28, "Message", Message);
        builder.CloseComponent();

        builder.OpenComponent<PrimaryButton>(23);
        builder.AddComponentParameter(24, "Label", "Save Changes");
        // Save runs the async update inside a plain Action.
        builder.AddComponentParameter(25, "OnClick", new Action(async () => await UpdateSettingsAsync()));
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();
    }

    private sealed class InteractiveServerRenderModeAttribute : RenderModeAttribute
    {
        public override IComponentRenderMode Mode => RenderMode.InteractiveServer;
    }
}
