/*
 * Loads an existing transaction by id and passes it through the shared writer, which recomputes
 * the total and the cabotage fee from the new values and the current settings.
 */
using Application.Data;
using Shared.Results;

namespace Application.Features.Transactions.Commands;

public sealed record UpdateTransactionCommand(
    int Id,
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

public sealed class UpdateTransactionCommandHandler(ApplicationDbContext context)
{
    public async Task<Result> HandleAsync(UpdateTransactionCommand command)
    {
        // Only the add handler sets the exchange rate and creation time, so an update leaves both
        // as stored.
        var transaction = await context.Transactions.FindAsync(command.Id);
        if (transaction is null)
        {
            return Result.Failure("Transaction not found.");
        }

        return await TransactionWriter.SaveAsync(context, transaction, command);
    }
}
