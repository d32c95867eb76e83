/*
 * Stores a new exchange rate with its value date and saves at once. The handler checks nothing, so
 * it accepts any date and any rate, including zero.
 */
using Application.Data;
using Domain.Features.ExchangeRates;
using Shared.Results;

namespace Application.Features.ExchangeRates.Commands;

public sealed record AddExchangeRateCommand(DateTime ValueDate, decimal Rate);

public sealed class AddExchangeRateCommandHandler(ApplicationDbContext context)
{
    public async Task<Result> HandleAsync(AddExchangeRateCommand command)
    {
        context.ExchangeRates.Add(new ExchangeRate { ValueDate = command.ValueDate, Rate = command.Rate });
        await context.SaveChangesAsync();
        return Result.Success();
    }
}
