/*
 * Entity for the settings row: a cabotage fee percentage and a daily rate.
 */
namespace Domain.Features.Settings;

public sealed class Setting
{
    public int Id { get; set; }

    public decimal CabotageFeeInPercentage { get; set; }

    public decimal DailyRate { get; set; }
}
