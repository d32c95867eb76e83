/*
 * Holds the fields shared by the add and update transaction commands, and the writer that both
 * handlers call. The writer loads settings first and returns their failure unchanged. It then
 * copies every command field onto the entity, derives the invoice total and the cabotage fee, and
 * saves.
 */
using Application.Data;
using Application.Features.Settings.Queries;
using Domain.Features.Transactions;
using Shared.Results;

namespace Application.Features.Transactions.Commands;

public interface ITransactionCommand
{
    string InvoiceNumber { get; }
    int VesselId { get; }
    int CompanyId { get; }
    string TimeCharter { get; }
    string PlaceOfDelivery { get; }
    string PlaceOfReDelivery { get; }
    DateTime DateOfDelivery { get; }
    DateTime? DateOfReDelivery { get; }
    int DurationOfContractInDays { get; }
    decimal DailyRate { get; }
    int UserId { get; }
}

internal static class TransactionWriter
{
    /// <summary>Copies the command onto the transaction, works out its amounts from the settings and stores it.</summary>
    public static async Task<Result> SaveAsync(ApplicationDbContext context, Transaction transaction, ITransactionCommand command)
    {
        var settings = await new GetSettingsQueryHandler(context).HandleAsync();
        if (settings.HasError)
        {
            // The Result<Setting> goes back as a plain Result, so callers see only its error.
            return settings;
        }

        transaction.InvoiceNumber = command.InvoiceNumber;
        transaction.VesselId = command.VesselId;
        transaction.CompanyId = command.CompanyId;
        transaction.TimeCharter = command.TimeCharter;
        transaction.PlaceOfDelivery = command.PlaceOfDelivery;
        transaction.PlaceOfReDelivery = command.PlaceOfReDelivery;
        transaction.DateOfDelivery = command.DateOfDelivery;
        transaction.DateOfReDelivery = command.DateOfReDelivery;
        transaction.DurationOfContractInDays = command.DurationOfContractInDays;
        transaction.DailyRate = command.DailyRate;
        transaction.UserId = command.UserId;
        // A daily rate of 5000 over 30 days gives a total of 150000.
        transaction.TotalInvoiceAmount = command.DailyRate * command.DurationOfContractInDays;
        // The percentage is divided as a decimal, so fractions survive: 2 percent of 150000 gives
        // a fee of 3000.
        transaction.CabotageFee = (settings.Value.CabotageFeeInPercentage / 100) * transaction.TotalInvoiceAmount;

        // Id 0 marks a new entity from the add handler. An entity found by the update handler is
        // already tracked, so it is saved as modified without being added.
        if (transaction.Id == 0)
        {
            context.Transactions.Add(transaction);
        }

        await context.SaveChangesAsync();
        return Result.Success();
    }
}
