/*
 * Shows the transactions page. On initialization it resets the alert and modal state, fetches all
 * transactions through the injected query handler and builds four summary cards from their invoice
 * amounts and cabotage fees. Each pair of cards holds an all-time sum and a sum over the last
 * seven days in UTC. The breadcrumb is set once, after the first render, and ToggleUpdateModal
 * opens or closes the single update dialog and picks its title.
 */
using Application.Features.Transactions.Queries;
using Domain.Features.Transactions;
using Microsoft.AspNetCore.Components;
using Web.Components.Bases.Containers.Tables;
using Web.Components.Bases.Misc;
using Web.Components.Layout;
using Web.Models.Views;

namespace Web.Components.Features.Transactions;

[StreamRendering(true)]
[Route("/transactions")]
public sealed partial class TransactionListComponent : BaseLayout
{
    [Inject] public GetTransactionsQueryHandler GetTransactionsQueryHandler { get; set; }
    [Inject] public NavigationManager NavigationManager { get; set; }

    public string AlertMessage { get; set; } = string.Empty;
    public Alert.Color AlertColor { get; set; } = Alert.Color.None;
    public BaseTable<Transaction> TransactionsTable { get; set; }
    public string ModalTitle { get; set; } = string.Empty;
    public List<ItemSummary> SummaryViewCardItems { get; set; } = [];

    public enum ModalDialog
    {
        None, Update
    }

    public ModalDialog CurrentModal { get; set; } = ModalDialog.None;
    /// <summary>
    /// Holds the last successful query result; if the query fails it and the cards stay empty.
    /// </summary>
    private List<Transaction> _transactions = [];

    protected override async Task OnInitializedAsync()
    {
        await InitializeDefaultsAsync();
    } // END OF METHOD

    protected override void OnAfterRender(bool firstRender)
    {
        // Guarded so the breadcrumb is handed to SetBreadcrumb once, not on every re-render.
        if (firstRender)
        {
            var breadcrumb = new Dictionary<string, string>
            {
                {"#", "Transactions"}
            };

            SetBreadcrumb(breadcrumb);
        }
    } //END OF METHOD

    private async ValueTask InitializeDefaultsAsync()
    {
        AlertColor = Alert.Color.None;
        CurrentModal = ModalDialog.None;

        await LoadTransactionsAsync();
    } //END OF METHOD

    private async ValueTask LoadTransactionsAsync()
    {
        var transactionsResult = await GetTransactionsQueryHandler.HandleAsync();
        // On failure nothing is replaced, so _transactions and SummaryViewCardItems keep their
        // earlier values.
        if (transactionsResult.IsSuccess)
        {
            _transactions = transactionsResult.Value;

            DateTime today = DateTime.UtcNow;
            // The window starts at midnight UTC seven days back, and since today keeps its time of
            // day, any record dated today passes the upper bound; at 15:00 on the 10th, dates from
            // the 3rd through the 10th are counted.
            var sevenDaysAgo = today.AddDays(-7).Date;

            var totalInvoiceAmountAllTime = _transactions.Sum(x => x.TotalInvoiceAmount);
            var totalInvoiceAmountPast7days = _transactions.Where(x => x.DateCreated.Date >= sevenDaysAgo).Where(x => x.DateCreated.Date <= today).Sum(x => x.TotalInvoiceAmount);
            
            var totalCabotageAmountAllTime = _transactions.Sum(x => x.CabotageFee);
            var totalCabotageAmountPast7days = _transactions.Where(x => x.DateCreated.Date >= sevenDaysAgo).Where(x => x.DateCreated.Date <= today).Sum(x => x.CabotageFee);

            SummaryViewCardItems =
            [
                new ItemSummary("Tot. Invoice Amt (Mill)", totalInvoiceAmountAllTime, 0),
                new ItemSummary("Avr. Invoice Amt (7 Days)", totalInvoiceAmountPast7days, 0),
                new ItemSummary("Tot. Cabotage Fee (Mill)", totalCabotageAmountAllTime, 0),
                new ItemSummary("Avr. Cabotage Fee (7 Days)", totalCabotageAmountPast7days, 0)
            ];
        }        
    } //END OF METHOD

    private void ToggleUpdateModal(bool isShowing, Transaction? transaction = null)
    {
        AlertColor = Alert.Color.None;
        // Every call first closes any modal and clears the alert, so passing false just hides the
        // dialog.
        CurrentModal = ModalDialog.None;

        if (isShowing == true)
        {
            // A null transaction means add mode; any transaction gives the edit title.
            ModalTitle = transaction is null ? "Add new transaction" : "Edit transaction";
            CurrentModal = ModalDialog.Update;
            return;
        }

    } //END OF METHOD

}
