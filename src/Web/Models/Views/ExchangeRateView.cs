/*
 * Mutable view model: an integer id, plus date and rate held as strings.
 */
namespace Web.Models.Views;

public sealed class ExchangeRateView
{
    public int Id { get; set; }

    public string ValueDate { get; set; } = string.Empty;

    public string Rate { get; set; } = string.Empty;
}
