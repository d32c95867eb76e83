/*
 * Record bundling four ItemSummary values: the invoice and cabotage fee totals and averages.
 */
namespace Web.Models.Views;

public sealed record TransactionsSummaryView(
    ItemSummary TotalInvoice,
    ItemSummary AverageInvoiceAmount,
    ItemSummary TotalCabotageFee,
    ItemSummary AverageCabotageFee);
