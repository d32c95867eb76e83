/*
 * Entity for an exchange rate that applies from its value date onward.
 */
namespace Domain.Features.ExchangeRates;

public sealed class ExchangeRate
{
    public int Id { get; set; }

    public DateTime ValueDate { get; set; }

    public decimal Rate { get; set; }
}
