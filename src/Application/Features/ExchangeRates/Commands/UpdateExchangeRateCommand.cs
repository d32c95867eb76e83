/*
 * Overwrites the date and rate of an existing exchange rate found by id, and fails with a message
 * when no row has that id.
 */
using Application.Data;
using Shared.Results;

namespace Application.Features.ExchangeRates.Commands;

public sealed record UpdateExchangeRateCommand(int Id, DateTime ValueDate, decimal Rate);

public sealed class UpdateExchangeRateCommandHandler(ApplicationDbContext context)
{
    public async Task<Result> HandleAsync(UpdateExchangeRateCommand command)
    {
        // FindAsync returns a tracked entity, so SaveChangesAsync writes the property changes
        // below without an explicit Update call.
        var exchangeRate = await context.ExchangeRates.FindAsync(command.Id);
        if (exchangeRate is null)
        {
            return Result.Failure("Exchange rate not found.");
        }

        exchangeRate.ValueDate = command.ValueDate;
        exchangeRate.Rate = command.Rate;
        await context.SaveChangesAsync();
        return Result.Success();
    }
}
