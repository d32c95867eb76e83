/*
 * Mutable view model whose id, fee percentage and daily rate are strings that default to empty.
 */
namespace Web.Models.Views;

public sealed class SettingsView
{
    public string Id { get; set; } = string.Empty;

    public string CabotageFeeInPercentage { get; set; } = string.Empty;

    public string DailyRate { get; set; } = string.Empty;
}
