/*
 * Creates a transaction stamped with the current exchange rate and the UTC creation time, then
 * passes it to the shared writer. The writer copies the command fields, computes the amounts and
 * saves.
 */
using Application.Data;
using Application.Features.ExchangeRates.Queries;
using Domain.Features.Transactions;
using Shared.Results;

namespace Application.Features.Transactions.Commands;

public sealed record AddTransactionCommand(
    string InvoiceNumber,
    int VesselId,
    int CompanyId,
    string TimeCharter,
    string PlaceOfDelivery,
    string PlaceOfReDelivery,
    DateTime DateOfDelivery,
    DateTime? DateOfReDelivery,
    int DurationOfContractInDays,
    decimal DailyRate,
    int UserId) : ITransactionCommand;

public sealed class AddTransactionCommandHandler(ApplicationDbContext context)
{
    public async Task<Result> HandleAsync(AddTransactionCommand command)
    {
        // When no rate is dated today or earlier, the result holds null and the stored exchange
        // rate falls back to 0.
        var currentRate = await new GetCurrentExchangeRateQueryHandler(context).HandleAsync();
        // The new entity keeps Id 0, and that tells the writer to add it to the context.
        var transaction = new Transaction
        {
            ExchangeRate = currentRate.Value?.Rate ?? 0,
            DateCreated = DateTime.UtcNow
        };

        return await TransactionWriter.SaveAsync(context, transaction, command);
    }
}
