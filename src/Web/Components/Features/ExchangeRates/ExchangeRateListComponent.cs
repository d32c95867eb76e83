/*
 * Serves the exchange-rates page, a server-interactive Blazor component at /exchange-rates that
 * lists stored rates and lets the user add or edit them in one modal. On first load it resets the
 * modal state and fetches the rates through the query handler. The table shows each rate with a
 * running number and an Edit action. ToggleUpdateModal is the single entry point for opening and
 * closing the modal: it clears Message, Color, title and ExchangeRateView, then fills them for the
 * chosen mode. SaveExchangeRateUpdateAsync reads the string fields of ExchangeRateView, picks the
 * add or update handler, reloads the list and closes the modal; its messages reach the user
 * through the Alert drawn inside the modal.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Application.Features.ExchangeRates.Commands;
using Application.Features.ExchangeRates.Queries;
using Domain.Features.ExchangeRates;
using Shared.Utils;
using Web.Components.Bases.Buttons;
using Web.Components.Bases.Containers.Modals;
using Web.Components.Bases.Inputs.TextBoxes;
using Web.Components.Bases.Misc;
using Web.Components.Bases.Containers.Tables;
using Web.Components.Layout;
using Web.Models.Views;

namespace Web.Components.Features.ExchangeRates;

[StreamRendering]
[Route("/exchange-rates")]
[ExchangeRateListComponent.InteractiveServerRenderModeAttribute]
public sealed class ExchangeRateListComponent : BaseLayout
{
    /// <summary>
    /// Text for the Alert inside the modal. Validation and save results set it, and every call to
    /// ToggleUpdateModal clears it.
    /// </summary>
    public string Message { get; set; } = string.Empty;
    /// <summary>
    /// Only Update is ever drawn, and the same dialog serves both adding and editing.
    /// </summary>
    public enum ModalDialog { None, Update }
    /// <summary>
    /// Rows bound to the table. A successful load replaces the whole list; a failed query leaves
    /// the previous list in place. The S/N column numbers rows by their position here.
    /// </summary>
    private List<ExchangeRate> _exchangeRates = new List<ExchangeRate>();

    [Inject]
    private GetExchangeRatesQueryHandler GetExchangeRatesQueryHandler { get; set; } = null!;

    [Inject]
    private AddExchangeRateCommandHandler AddExchangeRateCommandHandler { get; set; } = null!;

    [Inject]
    private UpdateExchangeRateCommandHandler UpdateExchangeRateCommandHandler { get; set; } = null!;

    /// <summary>
    /// Alert style that goes with Message: Danger for validation or handler errors, Info while
    /// saving, Success afterwards.
    /// </summary>
    public Alert.Color Color { get; set; }
    public string ModalTitle { get; set; } = string.Empty;
    /// <summary>
    /// Form state for the modal. Values are held as strings so the text boxes can bind to them
    /// directly. An Id above zero makes the save an update; otherwise the save adds a new rate.
    /// </summary>
    public ExchangeRateView ExchangeRateView { get; set; } = null!;
    /// <summary>
    /// Assigned by reference capture each time the modal's content renders.
    /// </summary>
    public BaseTextBox ValueDateTextBox { get; set; } = null!;
    public BaseTextBox RateTextBox { get; set; } = null!;
    public BaseButton SaveExchangeRateUpdateButton { get; set; } = null!;
    public ModalDialog CurrentModal { get; private set; } = ModalDialog.None;

    /// <summary>
    /// Resets all modal state first, then applies the request. For example, (true, rate) opens with
    /// the title "Edit exchange rate" and copies that rate's fields into the view. (true) alone
    /// opens with "Add new exchange rate" and a fresh view. (false) closes the modal.
    /// </summary>
    public void ToggleUpdateModal(bool isShowing, ExchangeRate? exchangeRate = null)
    {
        // The breadcrumb is set here, and initialisation calls this method, so the page gets its
        // breadcrumb even if the modal never opens.
        Dictionary<string, string> links = new Dictionary<string, string> { { "#", "Exchange Rates" } };
        SetBreadcrumb(links);

        // The reset happens before the branches, so closing the modal always discards any earlier
        // message and any half-typed values.
        CurrentModal = ModalDialog.None;
        Message = string.Empty;
        Color = Alert.Color.None;
        ModalTitle = string.Empty;
        ExchangeRateView = new ExchangeRateView();

        if (isShowing)
        {
            System.Console.WriteLine("Showing modal...");
            CurrentModal = ModalDialog.Update;
            ModalTitle = exchangeRate == null ? "Add new exchange rate" : "Edit exchange rate";
        }

        if (exchangeRate != null)
        {
            ExchangeRateView.Id = exchangeRate.Id;
            // yyyy-MM-dd is the value format that an HTML date input accepts, so the date box
            // shows the stored date.
            ExchangeRateView.ValueDate = exchangeRate.ValueDate.ToString("yyyy-MM-dd");
            // The rate is formatted with the current culture, and SaveExchangeRateUpdateAsync
            // parses it back with decimal.TryParse under that same culture.
            ExchangeRateView.Rate = exchangeRate.Rate.ToString();
        }
    }

    protected override async Task OnInitializedAsync()
    {
        // Passing false prepares empty state and the breadcrumb without showing the modal.
        ToggleUpdateModal(false);

        await LoadExchangeRatesAsync();
    }

    private async ValueTask LoadExchangeRatesAsync()
    {
        // On failure nothing is shown to the user; the table keeps whatever rows it already had.
        var result = await GetExchangeRatesQueryHandler.HandleAsync(new GetExchangeRatesQuery());

        if (result.IsSuccess)
        {
            _exchangeRates = result.Value!;
        }
    }

    /// <summary>
    /// The checks run in order and stop at the first failure: blank date, unparsable date, blank
    /// rate, unparsable rate. Each failure sets Danger and returns with the modal still open. For
    /// example, a rate of "abc" gives "Invalid exchange rate." and sends no command.
    /// </summary>
    private async ValueTask SaveExchangeRateUpdateAsync()
    {
        if (string.IsNullOrWhiteSpace(ExchangeRateView.ValueDate))
        {
            Color = Alert.Color.Danger;
            Message = "Value date is required.";
            return;
        }

        // DateTime.TryParse uses the current culture. The yyyy-MM-dd text that the date input
        // produces parses under it.
        if (!DateTime.TryParse(ExchangeRateView.ValueDate, out DateTime parsedDate))
        {
            Color = Alert.Color.Danger;
            Message = "Invalid value date.";
            return;
        }

        if (string.IsNullOrWhiteSpace(ExchangeRateView.Rate))
        {
            Color = Alert.Color.Danger;
            Message = "Exchange rate is required.";
            return;
        }

        if (!decimal.TryParse(ExchangeRateView.Rate, out decimal parsedRate))
        {
            Color = Alert.Color.Danger;
            Message = "Invalid exchange rate.";
            return;
        }

        // Only the Edit path copies a stored Id into the view, so an Id of zero or less is treated
        // as a new rate.
        var isUpdateOperation = ExchangeRateView.Id > 0;

        Color = Alert.Color.Info;
        Message = $"{(isUpdateOperation ? "Updating " : "Adding new ")} exchange rate...";

        // Both handlers return a result with HasError and Error, so one variable holds either
        // outcome.
        var result = isUpdateOperation
                ? await UpdateExchangeRateCommandHandler.HandleAsync(
                    new UpdateExchangeRateCommand
                    (
                        ExchangeRateView.Id,
                        parsedDate,
                        parsedRate
                    )
                  )
                : await AddExchangeRateCommandHandler.HandleAsync(
                    new AddExchangeRateCommand
                    (
                        parsedDate,
                        parsedRate
                     )
                  );

        // On error the modal stays open with the user's input intact, and the handler's
        // description is shown.
        if (result.HasError)
        {
            Color = Alert.Color.Danger;
            Message = result.Error!.Description;
            return;
        }

        Color = Alert.Color.Success;
        Message = StringUtils.OperationCompleted;
        // The list is reloaded before the modal closes, so the table already holds the saved row.
        await LoadExchangeRatesAsync();

        ToggleUpdateModal(false);
        ExchangeRateView = new ExchangeRateView();
    }

    /// <summary>
    /// Builds the markup by hand. The integer on each call is the sequence number that Blazor's
    /// diff uses to match frames between renders, so each call site keeps its own fixed number.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "mb-4");
        // Opens the modal with no rate selected, which gives the add title and empty fields.
        builder.OpenComponent<PrimaryButton>(54);
        builder.AddComponentParameter(55, "Label", "Add New Exchange Rate");
        builder.AddComponentParameter(56, "OnClick", new Action(() => ToggleUpdateModal(true)));
        builder.CloseComponent();
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "px-0 pt-0 pb-2");

        // BaseTable receives the list and a per-row Columns fragment, where context is the
        // ExchangeRate for that row.
        builder.OpenComponent<BaseTable<ExchangeRate>>(4);
        builder.AddComponentParameter(5, "Items", _exchangeRates);
        builder.AddComponentParameter(6, "Columns", (RenderFragment<ExchangeRate>)(context => rowBuilder =>
        {
            rowBuilder.OpenComponent<Column<ExchangeRate>>(7);
            rowBuilder.AddComponentParameter(8, "Title", "S/N");
            // Numbers rows from 1 by list position. IndexOf searches the list linearly for every
            // rendered row.
            rowBuilder.AddComponentParameter(9, "ChildContent", (RenderFragment)(cellBuilder => cellBuilder.AddContent(10, _exchangeRates.IndexOf(context) + 1)));
            rowBuilder.CloseComponent();
            rowBuilder.AddMarkupContent(11, "\r\n                ");

            rowBuilder.OpenComponent<Column<ExchangeRate>>(12);
            rowBuilder.AddComponentParameter(13, "Title", "Value Date");
            // The table shows dates as dd-MM-yyyy, while the modal edits them as yyyy-MM-dd.
            rowBuilder.AddComponentParameter(14, "ChildContent", (RenderFragment)(cellBuilder => cellBuilder.AddContent(15, context.ValueDate.ToString("dd-MM-yyyy"))));
            rowBuilder.CloseComponent();
            rowBuilder.AddMarkupContent(16, "\r\n                ");

            rowBuilder.OpenComponent<Column<ExchangeRate>>(17);
            rowBuilder.AddComponentParameter(18, "Title", "Exchange Rate");
            // n2 adds group separators and rounds the display to two decimals; in en-US, 1234.5
            // shows as "1,234.50". The stored value is unchanged.
            rowBuilder.AddComponentParameter(19, "ChildContent", (RenderFragment)(cellBuilder => cellBuilder.AddContent(20, context.Rate.ToString("n2"))));
            rowBuilder.CloseComponent();
            rowBuilder.AddMarkupContent(21, "\r\n                ");

            rowBuilder.OpenComponent<Column<ExchangeRate>>(22);
            rowBuilder.AddComponentParameter(23, "Title", "Actions");
            rowBuilder.AddComponentParameter(24, "ChildContent", (RenderFragment)(cellBuilder =>
            {
                cellBuilder.OpenElement(25, "span");
                cellBuilder.AddAttribute(26, "class", "d-flex align-items-center cursor-pointer gap-1 p-2");
                // The callback captures this row's context, so Edit opens the modal prefilled with
                // that row. Creating it against this component re-renders the page after the
                // handler runs.
                cellBuilder.AddAttribute(27, "onclick", EventCallback.Factory.Create(this, () => ToggleUpdateModal(true, context)));
                cellBuilder.AddMarkupContent(28, "<i class=\"fa fa-pencil\"></i> Edit\r\n                    ");
                cellBuilder.CloseElement();
            }));
            rowBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();

        // Edit exchange rate modal
        if (CurrentModal is ModalDialog.Update)
        {
            // The modal is in the render tree only while CurrentModal is Update. Closing it
            // removes the modal, so its text boxes are created fresh on the next open.
            builder.OpenComponent<Modal>(29);
            builder.AddComponentParameter(30, "OnClose", new Action(() => ToggleUpdateModal(false)));
            builder.AddComponentParameter(31, "OkButtonText", "Save Changes");
            // OK runs the save. Closing happens only when the save succeeds; the Close button goes
            // through ToggleUpdateModal(false).
            builder.AddComponentParameter(32, "OnOK", new Action(async () => await SaveExchangeRateUpdateAsync()));
            builder.AddComponentParameter(33, "Title", ModalTitle);
            builder.AddAttribute(34, "Content", (RenderFragment)(contentBuilder =>
            {
                contentBuilder.AddMarkupContent(35, "<label>Value date</label>\r\n            ");
                contentBuilder.OpenComponent<BaseTextBox>(36);
                contentBuilder.AddComponentParameter(37, "Type", "date");
                contentBuilder.AddComponentParameter(38, "Placeholder", "Specify value date");
                // Value pushes the view's string into the box, and ValueChanged writes edits back,
                // which hand-builds two-way binding.
                contentBuilder.AddComponentParameter(39, "Value", ExchangeRateView.ValueDate);
                contentBuilder.AddComponentParameter(40, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { ExchangeRateView.ValueDate = value; }));
                contentBuilder.AddComponentReferenceCapture(41, reference => ValueDateTextBox = (BaseTextBox)reference);
                contentBuilder.CloseComponent();
                contentBuilder.AddMarkupContent(42, "\r\n\r\n            ");

                contentBuilder.AddMarkupContent(43, "<label>Exchange rate</label>\r\n            ");
                contentBuilder.OpenComponent<BaseTextBox>(44);
                contentBuilder.AddComponentParameter(45, "Placeholder", "Specify exchange rate");
                contentBuilder.AddComponentParameter(46, "Value", ExchangeRateView.Rate);
                contentBuilder.AddComponentParameter(47, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { ExchangeRateView.Rate = value; }));
                contentBuilder.AddComponentReferenceCapture(48, reference => RateTextBox = (BaseTextBox)reference);
                contentBuilder.CloseComponent();
                contentBuilder.AddMarkupContent(49, "\r\n\r\n            ");

                // Inline validation error messages
                contentBuilder.OpenComponent<Alert>(50);
                contentBuilder.AddComponentParameter(51, "IsDismissible", true);
                // The Alert sits inside the modal, so validation and save messages appear next to
                // the fields that caused them.
                contentBuilder.AddComponentParameter(52, "Message", Message);
                contentBuilder.AddComponentParameter(53, "Type", Color);
                contentBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }

    private sealed class InteractiveServerRenderModeAttribute : RenderModeAttribute
    {
        public override IComponentRenderMode Mode => RenderMode.InteractiveServer;
    }
}
