/*
 * Renders a form for creating or editing one transaction and saves it through the add or update
 * command handlers. On first initialization it builds a fresh TransactionView and fills it, along
 * with the vessel, company and port option lists, from query handlers. Each time route parameters
 * are set, it either resets to defaults for the new-transaction route or loads the stored
 * transaction over those defaults. BuildRenderTree binds the inputs to TransactionView and draws
 * an alert from AlertColor and AlertMessage, which the lifecycle and save methods set on failure.
 * SaveTransactionAsync validates the view, picks add or update by whether TransactionView.Id is
 * zero, and returns to the transactions list on success.
 */
using System.Linq.Expressions;
using Application.Features.Companies.Queries;
using Application.Features.ExchangeRates.Queries;
using Application.Features.Ports.Queries;
using Application.Features.Settings.Queries;
using Application.Features.Transactions.Commands;
using Application.Features.Transactions.Queries;
using Application.Features.Transactions.Validations;
using Application.Features.Vessels.Queries;
using Domain.Features.Companies;
using Domain.Features.ExchangeRates;
using Domain.Features.Ports;
using Domain.Features.Settings;
using Domain.Features.Transactions;
using Domain.Features.Users;
using Domain.Features.Vessels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Web.Components.Bases.Buttons;
using Web.Components.Bases.Inputs.DropDowns;
using Web.Components.Bases.Inputs.TextBoxes;
using Web.Components.Bases.Misc;
using Web.Components.Layout;
using Web.Models;
using Web.Models.Views;
using Web.Services;

namespace Web.Components.Features.Transactions;

/// <summary>
/// Streams initial markup before the awaited lifecycle work finishes, then updates it once the
/// loads complete; the two routes let one component serve both creating and editing.
/// </summary>
[StreamRendering]
[Route("/transactions/new")]
[Route("/transactions/{id:int}/{action}")]
[InteractiveServerRenderMode]
public sealed class TransactionUpdateComponent : BaseLayout
{
    #region InjectServices

    /// <summary>
    /// Used only after a successful save, to return to the transactions list.
    /// </summary>
    [Inject] public NavigationManager NavigationManager { get; set; } = null!;
    /// <summary>
    /// The add and update handlers are chosen in SaveTransactionAsync by TransactionView.Id; the
    /// query handlers below feed the defaults, the option lists and the edit load.
    /// </summary>
    [Inject] public AddTransactionCommandHandler AddTransactionCommandHandler { get; set; } = null!;
    [Inject] public UpdateTransactionCommandHandler UpdateTransactionCommandHandler { get; set; } = null!;
    [Inject] public GetTransactionByIdQueryHandler GetTransactionByIdQueryHandler { get; set; } = null!;
    [Inject] public GetSettingsQueryHandler GetSettingsQueryHandler { get; set; } = null!;
    [Inject] public GetVesselsQueryHandler GetVesselsQueryHandler { get; set; } = null!;
    [Inject] public GetCompaniesQueryHandler GetCompaniesQueryHandler { get; set; } = null!;
    [Inject] public GetCurrentExchangeRateQueryHandler GetCurrentExchangeRateQueryHandler { get; set; } = null!;
    [Inject] public GetPortsQueryHandler GetPortsQueryHandler { get; set; } = null!;
    /// <summary>
    /// Holds the current user under GlobalConstants.CurrentUser; it is read once, at
    /// initialization.
    /// </summary>
    [Inject] private IUIStateService UIStateService { get; set; } = null!;

    #endregion

    #region Parameters

    /// <summary>
    /// Filled from the {id:int} route segment and null on /transactions/new, which is how the
    /// lifecycle methods tell adding from editing.
    /// </summary>
    [Parameter] public int? Id { get; set; }
    /// <summary>
    /// Free-text route segment; only "view", in any letter case, changes behaviour, by hiding the
    /// save button.
    /// </summary>
    [Parameter] public string? Action { get; set; }

    #endregion

    #region PropertyMembers

    /// <summary>
    /// Alert state shared by the lifecycle and save methods; it is reset to None and empty at the
    /// start of each parameter set and each save so an old error doesn't linger.
    /// </summary>
    public Alert.Color AlertColor { get; set; } = Alert.Color.None;
    public string AlertMessage { get; set; } = string.Empty;

    /// <summary>
    /// Keeps its null-forgiving default when no user is stored, in which case SaveTransactionAsync
    /// falls back to user id 1.
    /// </summary>
    private User _user = null!;
    /// <summary>
    /// The single form model: replaced wholesale by InitializeDefaultsAsync, then changed in place
    /// by the loaders, LoadTransactionDetails and the input callbacks.
    /// </summary>
    public TransactionView TransactionView { get; set; } = null!;

    /// <summary>
    /// Built from query results and empty until the matching query succeeds, so a failed load
    /// leaves a select showing only its placeholder option.
    /// </summary>
    private List<Option> _vessels = [];
    private List<Option> _companies = [];
    /// <summary>
    /// Both port lists hold the same ports, but as separate list instances.
    /// </summary>
    private List<Option> _placesOfDelivery = [];
    private List<Option> _placesOfReDelivery = [];

    /// <summary>
    /// Assigned by AddComponentReferenceCapture during rendering, so each stays null until the
    /// first render has completed.
    /// </summary>
    public BaseTextBox InvoiceNumberTextBox { get; set; } = null!;
    public BaseDropDown VesselIdDropDown { get; set; } = null!;
    public BaseDropDown CompanyIdDropDown { get; set; } = null!;
    public BaseTextBox TimeCharterTextBox { get; set; } = null!;
    public BaseTextBox PlaceOfDeliveryTextBox { get; set; } = null!;
    public BaseTextBox PlaceOfReDeliveryTextBox { get; set; } = null!;
    public BaseTextBox DateOfDeliveryTextBox { get; set; } = null!;
    public BaseTextBox DateOfReDeliveryTextBox { get; set; } = null!;
    public BaseTextBox DurationOfContractInDaysTextBox { get; set; } = null!;
    public BaseTextBox DailyRateTextBox { get; set; } = null!;
    public BaseTextBox TotalInvoiceAmountTextBox { get; set; } = null!;
    public BaseTextBox CabotageFeeTextBox { get; set; } = null!;
    public BaseTextBox ExchangeRateTextBox { get; set; } = null!;

    public BaseButton SaveTransactionButton { get; set; } = null!;

    #endregion

    #region LifeCycleMethods

    /// <summary>
    /// Runs once per component instance, before the first OnParametersSetAsync, so TransactionView
    /// exists by the time parameters are applied.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        // The label is based on Id at initialization only; moving between the two routes on the
        // same instance does not rebuild it.
        var breadcrumb = new Dictionary<string, string>
        {
            { "transactions", $"{nameof(Transaction)}s" },
            { "#", Id == null ? $"Add New {nameof(Transaction)}" : $"Edit {nameof(Transaction)}" }
        };
        SetBreadcrumb(breadcrumb);

        // When nothing is stored, _user is left untouched.
        var user = UIStateService.Get<User>(GlobalConstants.CurrentUser);
        if (user != null)
        {
            _user = user;
        }

        // Must run here because OnParametersSetAsync reads TransactionView.Id straight away.
        await InitializeDefaultsAsync();
    }

    /// <summary>
    /// Runs after initialization and again whenever route parameters change on the same instance,
    /// for example when navigating from an edit URL to /transactions/new.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        AlertColor = Alert.Color.None;
        AlertMessage = string.Empty;

        // New route: defaults are rebuilt only if the view still holds a loaded transaction (Id
        // above 0). On a first visit, initialization has already produced a fresh view, so a
        // second load is skipped.
        if (Id == null)
        {
            if (TransactionView.Id > 0)
                await InitializeDefaultsAsync();
            return;
        }

        // Edit route: the stored transaction is fetched; on error the message is shown and the
        // defaults stay in the form.
        var query = new GetTransactionByIdQuery(Id.Value);
        var result = await GetTransactionByIdQueryHandler.HandleAsync(query);

        if (result.HasError)
        {
            AlertColor = Alert.Color.Danger;
            AlertMessage = result.Error.Description;
            return;
        }

        // Writes over the defaults, so the stored daily rate and exchange rate replace the
        // settings value and the current rate.
        LoadTransactionDetails(result.Value);
    }

    #endregion

    #region CustomMethods

    /// <summary>
    /// Copies a domain Transaction into the existing view field by field instead of replacing it,
    /// which keeps the CabotageFeeInPercentage and OnAmountInputChanged set by
    /// InitializeDefaultsAsync.
    /// </summary>
    private void LoadTransactionDetails(Transaction transaction)
    {
        TransactionView.Id = transaction.Id;
        TransactionView.InvoiceNumber = transaction.InvoiceNumber;
        TransactionView.VesselId = transaction.VesselId;
        TransactionView.CompanyId = transaction.CompanyId;
        TransactionView.TimeCharter = transaction.TimeCharter;
        TransactionView.PlaceOfDelivery = transaction.PlaceOfDelivery;
        TransactionView.PlaceOfReDelivery = transaction.PlaceOfReDelivery;
        // Dates become yyyy-MM-dd strings, the format an HTML date input reads and writes, and the
        // one SaveTransactionAsync later turns back into a DateTime with DateTime.Parse.
        TransactionView.DateOfDelivery = transaction.DateOfDelivery.ToString("yyyy-MM-dd");
        // Redelivery is optional: a null date stays null instead of becoming an empty string.
        TransactionView.DateOfReDelivery = transaction.DateOfReDelivery?.ToString("yyyy-MM-dd");
        TransactionView.DurationOfContractInDays = transaction.DurationOfContractInDays;
        TransactionView.DailyRate = transaction.DailyRate;
        TransactionView.TotalInvoiceAmount = transaction.TotalInvoiceAmount;
        TransactionView.CabotageFee = transaction.CabotageFee;
        TransactionView.ExchangeRate = transaction.ExchangeRate;
    }
    

    /// <summary>
    /// Resets the form. The new view is created first because every loader below writes into
    /// TransactionView; any other order would write into the previous view, or hit a null one on
    /// first initialization.
    /// </summary>
    private async ValueTask InitializeDefaultsAsync()
    {
        TransactionView = new TransactionView();

        // The loads run one after another, and each leaves its values at their defaults on
        // failure, so the form still renders with whatever succeeded.
        await LoadCurrentExchangeRateAsync();
        // Supplies the default daily rate and the cabotage percentage used by the amount callback.
        await LoadSettingsAsync();
        await LoadVesselsAsync();
        await LoadCompaniesAsync();
        await LoadPortsAsync();

        // Recalculation hook that recomputes the total and the cabotage fee only when both daily
        // rate and duration are positive; otherwise the previous amounts stay. For example, a
        // daily rate of 1,500 over 20 days gives a total of 30,000, and the cabotage fee is
        // CabotageFeeInPercentage divided by 100, times that total.
        TransactionView.OnAmountInputChanged = () =>
        {
            if (TransactionView.DailyRate > 0
                && TransactionView.DurationOfContractInDays > 0)
            {
                TransactionView.TotalInvoiceAmount = TransactionView.DailyRate * TransactionView.DurationOfContractInDays;
                TransactionView.CabotageFee = (TransactionView.CabotageFeeInPercentage / 100) * TransactionView.TotalInvoiceAmount;
            }
        };
    }

    /// <summary>
    /// On failure, the daily rate and percentage keep whatever the new TransactionView started
    /// with.
    /// </summary>
    private async ValueTask LoadSettingsAsync()
    {
        var result = await GetSettingsQueryHandler.HandleAsync();
        if (result.IsSuccess)
        {
            TransactionView.CabotageFeeInPercentage = result.Value.CabotageFeeInPercentage;
            TransactionView.DailyRate = result.Value.DailyRate;
        }
    }

    private async ValueTask LoadVesselsAsync()
    {
        var result = await GetVesselsQueryHandler.HandleAsync();
        if (result.IsSuccess)
        {
            // Each option's value is the vessel id as a string, matching the int the vessel select
            // binds; its text is ShipName.
            _vessels = result.Value.Select(x => new Option(x.Id.ToString(), x.ShipName)).ToList();
        }
    }

    private async ValueTask LoadCompaniesAsync()
    {
        var result = await GetCompaniesQueryHandler.HandleAsync();
        if (result.IsSuccess)
        {
            // Same shape as the vessels: the company id as value and FullName as text.
            _companies = result.Value.Select(x => new Option(x.Id.ToString(), x.FullName)).ToList();
        }
    }

    private async ValueTask LoadCurrentExchangeRateAsync()
    {
        var result = await GetCurrentExchangeRateQueryHandler.HandleAsync();
        // A successful result can still carry no rate; in that case ExchangeRate keeps its
        // default.
        if (result.IsSuccess
            && result.Value != null)
        {
            TransactionView.ExchangeRate = result.Value.Rate;
        }
    }

    private async ValueTask LoadPortsAsync()
    {
        var result = await GetPortsQueryHandler.HandleAsync();
        if (result.IsSuccess)
        {
            // Options carry the port id as Value, but the render uses Text as the option value, so
            // the place fields end up holding port names.
            _placesOfDelivery = result.Value.Select(x => new Option(x.Id.ToString(), x.Name)).ToList();
            _placesOfReDelivery = result.Value.Select(x => new Option(x.Id.ToString(), x.Name)).ToList();
        }
    }

    /// <summary>
    /// Click handler of the save button. It clears the alert, validates, then sends either an add
    /// or an update command.
    /// </summary>
    private async ValueTask SaveTransactionAsync()
    {
        AlertColor = Alert.Color.None;
        AlertMessage = string.Empty;

        try
        {
            // Only these fields are validated; PlaceOfReDelivery, the amounts and the exchange
            // rate are not passed to the validator.
            var transactionValidator = new TransactionValidator(
                TransactionView.InvoiceNumber,
                TransactionView.VesselId,
                TransactionView.CompanyId,
                TransactionView.TimeCharter,
                TransactionView.PlaceOfDelivery,
                TransactionView.DateOfDelivery,
                TransactionView.DateOfReDelivery,
                TransactionView.DurationOfContractInDays,
                TransactionView.DailyRate);
            var validatorResult = transactionValidator.Validate();
            // The validator's error is shown, and no command is sent.
            if (validatorResult.HasError)
            {
                AlertMessage = validatorResult.Error.Description;
                AlertColor = Alert.Color.Danger;
                return;
            }

            // Falls back to user id 1 when no current user was found at initialization.
            var userId = _user?.Id ?? 1;
            if (TransactionView == null)
            {
                AlertMessage = "Unable to process your request at this time.";
                AlertColor = Alert.Color.Danger;
                return;
            }
            
            // Id 0 means the view came from defaults (a new transaction); any other value came
            // from LoadTransactionDetails.
            if(TransactionView.Id == 0)
            {
                // Dates are parsed from the date-input strings, and a blank redelivery becomes
                // null. An unparsable string throws, which the catch below shows. The command
                // carries the daily rate and the duration, but not the total, the cabotage fee or
                // the exchange rate shown on the form.
                var addTransactionCommand = new AddTransactionCommand(
                    TransactionView.InvoiceNumber,
                    TransactionView.VesselId,
                    TransactionView.CompanyId,
                    TransactionView.TimeCharter,
                    TransactionView.PlaceOfDelivery,
                    TransactionView.PlaceOfReDelivery,
                    DateTime.Parse(TransactionView.DateOfDelivery),
                    string.IsNullOrWhiteSpace(TransactionView.DateOfReDelivery)
                        ? null
                        : DateTime.Parse(TransactionView.DateOfReDelivery), TransactionView.DurationOfContractInDays,
                    TransactionView.DailyRate, userId);
                var operation = await AddTransactionCommandHandler.HandleAsync(addTransactionCommand);
                if (operation.HasError)
                {
                    AlertMessage = operation.Error.Description;
                    AlertColor = Alert.Color.Danger;
                    return;
                }
            }
            else
            {
                // Same mapping as the add command, plus the existing Id that identifies the
                // transaction to update.
                var updateTransactionCommand = new UpdateTransactionCommand(
                    TransactionView.Id,
                    TransactionView.InvoiceNumber,
                    TransactionView.VesselId,
                    TransactionView.CompanyId,
                    TransactionView.TimeCharter,
                    TransactionView.PlaceOfDelivery,
                    TransactionView.PlaceOfReDelivery,
                    DateTime.Parse(TransactionView.DateOfDelivery),
                    string.IsNullOrWhiteSpace(TransactionView.DateOfReDelivery)
                        ? null
                        : DateTime.Parse(TransactionView.DateOfReDelivery), TransactionView.DurationOfContractInDays,
                    TransactionView.DailyRate, userId);
                var operation = await UpdateTransactionCommandHandler.HandleAsync(updateTransactionCommand);
                if (operation.HasError)
                {
                    AlertMessage = operation.Error.Description;
                    AlertColor = Alert.Color.Danger;
                    return;
                }
            }
            // Reached only after the add or update succeeded; the target is built from the
            // lowercased type name plus "s".
            NavigationManager.NavigateTo(GetFileUrl($"{nameof(Transaction).ToLower()}s"));
        }
        catch (Exception e)
        {
            // Any exception, including date-parse failures or one thrown inside a handler, is
            // shown as its raw message instead of propagating out of the event handler.
            AlertMessage = e.Message;
            AlertColor = Alert.Color.Danger;
        }
    }

    #endregion

    #region RenderMethods

    /// <summary>
    /// Hand-written render tree. Sequence numbers are fixed literals tied to each position so the
    /// diff can match frames between renders; when editing, keep them constant and don't reuse one
    /// for a different position. Numbers inside a loop repeat on each iteration, which is allowed.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(titleBuilder =>
        {
            // The title reads the view's Id on each render, so it shows Edit once a transaction
            // has loaded and Add New otherwise.
            titleBuilder.AddContent(2, TransactionView?.Id > 0 ? "Edit" : "Add New");
            titleBuilder.AddContent(3, " Transaction");
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(4, "\n\n");

        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "row");
        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "col-md-6");

        builder.AddMarkupContent(9, "<label>Vessel</label>\n        ");
        // InputSelect needs ValueExpression alongside Value and ValueChanged to identify the bound
        // field; choosing the placeholder sets VesselId to 0.
        builder.OpenComponent<InputSelect<int>>(10);
        builder.AddComponentParameter(11, "class", "form-select");
        builder.AddComponentParameter(12, "Value", TransactionView.VesselId);
        builder.AddComponentParameter(13, "ValueChanged", EventCallback.Factory.Create<int>(this, value => TransactionView.VesselId = value));
        builder.AddComponentParameter(14, "ValueExpression", (Expression<Func<int>>)(() => TransactionView.VesselId));
        builder.AddComponentParameter(15, "ChildContent", (RenderFragment)(optionsBuilder =>
        {
            // The placeholder's value 0 is the same as an unselected VesselId, so a new form
            // starts on it.
            optionsBuilder.AddMarkupContent(16, "<option value=\"0\">[Select an option]</option>");
            foreach (var vessel in _vessels)
            {
                optionsBuilder.OpenElement(17, "option");
                optionsBuilder.AddAttribute(18, "value", vessel.Value.ToString());
                optionsBuilder.AddContent(19, vessel.Text);
                optionsBuilder.CloseElement();
            }
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(20, "\n        \n        ");

        builder.AddMarkupContent(21, "<label>Vendor</label>\n        ");
        // The vendor select binds CompanyId the same way the vessel select binds VesselId.
        builder.OpenComponent<InputSelect<int>>(22);
        builder.AddComponentParameter(23, "class", "form-select");
        builder.AddComponentParameter(24, "Value", TransactionView.CompanyId);
        builder.AddComponentParameter(25, "ValueChanged", EventCallback.Factory.Create<int>(this, value => TransactionView.CompanyId = value));
        builder.AddComponentParameter(26, "ValueExpression", (Expression<Func<int>>)(() => TransactionView.CompanyId));
        builder.AddComponentParameter(27, "ChildContent", (RenderFragment)(optionsBuilder =>
        {
            optionsBuilder.AddMarkupContent(28, "<option value=\"0\">[Select an option]</option>");
            foreach (var company in _companies)
            {
                optionsBuilder.OpenElement(29, "option");
                optionsBuilder.AddAttribute(30, "value", company.Value.ToString());
                optionsBuilder.AddContent(31, company.Text);
                optionsBuilder.CloseElement();
            }
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(32, "\n\n        ");

        builder.AddMarkupContent(33, "<label>Invoice Number</label>\n        ");
        // Two-way binding: the text box shows Value and reports edits through ValueChanged, which
        // writes back into the view.
        builder.OpenComponent<BaseTextBox>(34);
        builder.AddComponentParameter(35, "Placeholder", "Enter invoice number");
        builder.AddComponentParameter(36, "Value", TransactionView.InvoiceNumber);
        builder.AddComponentParameter(37, "ValueChanged", EventCallback.Factory.Create<string>(this, value => TransactionView.InvoiceNumber = value));
        builder.AddComponentReferenceCapture(38, value => InvoiceNumberTextBox = (BaseTextBox)value);
        builder.CloseComponent();
        builder.AddMarkupContent(39, "\n        \n        ");

        builder.AddMarkupContent(40, "<label>Time Charter</label>\n        ");
        builder.OpenComponent<BaseTextBox>(41);
        builder.AddComponentParameter(42, "Placeholder", "Enter time charter");
        builder.AddComponentParameter(43, "Value", TransactionView.TimeCharter);
        builder.AddComponentParameter(44, "ValueChanged", EventCallback.Factory.Create<string>(this, value => TransactionView.TimeCharter = value));
        builder.AddComponentReferenceCapture(45, value => TimeCharterTextBox = (BaseTextBox)value);
        builder.CloseComponent();
        builder.AddMarkupContent(46, "\n        \n        ");

        builder.AddMarkupContent(47, "<label>Place of Delivery</label>\n        ");
        // The string select stores the chosen option's value, and here that value is the port
        // name.
        builder.OpenComponent<InputSelect<string>>(48);
        builder.AddComponentParameter(49, "class", "form-select");
        builder.AddComponentParameter(50, "Value", TransactionView.PlaceOfDelivery);
        builder.AddComponentParameter(51, "ValueChanged", EventCallback.Factory.Create<string>(this, value => TransactionView.PlaceOfDelivery = value));
        builder.AddComponentParameter(52, "ValueExpression", (Expression<Func<string>>)(() => TransactionView.PlaceOfDelivery));
        builder.AddComponentParameter(53, "ChildContent", (RenderFragment)(optionsBuilder =>
        {
            // Choosing this placeholder stores the string "0" as the place of delivery.
            optionsBuilder.AddMarkupContent(54, "<option value=\"0\">[Select alace of delivery]</option>");
            foreach (var place in _placesOfDelivery)
            {
                optionsBuilder.OpenElement(55, "option");
                // The name is used as both value and label, so the stored place matches the text
                // shown.
                optionsBuilder.AddAttribute(56, "value", place.Text);
                optionsBuilder.AddContent(57, place.Text);
                optionsBuilder.CloseElement();
            }
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(58, "\n        \n        ");

        builder.AddMarkupContent(59, "<label>Place of Redelivery</label>\n        ");
        builder.OpenComponent<InputSelect<string>>(60);
        builder.AddComponentParameter(61, "class", "form-select");
        builder.AddComponentParameter(62, "Value", TransactionView.PlaceOfReDelivery);
        builder.AddComponentParameter(63, "ValueChanged", EventCallback.Factory.Create<string>(this, value => TransactionView.PlaceOfReDelivery = value));
        builder.AddComponentParameter(64, "ValueExpression", (Expression<Func<string>>)(() => TransactionView.PlaceOfReDelivery));
        builder.AddComponentParameter(65, "ChildContent", (RenderFragment)(optionsBuilder =>
        {
            // Same placeholder as the delivery select; choosing it stores "0" in
            // PlaceOfReDelivery.
            optionsBuilder.AddMarkupContent(66, "<option value=\"0\">[Select alace of delivery]</option>");
            foreach (var place in _placesOfReDelivery)
            {
                optionsBuilder.OpenElement(67, "option");
                optionsBuilder.AddAttribute(68, "value", place.Text);
                optionsBuilder.AddContent(69, place.Text);
                optionsBuilder.CloseElement();
            }
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(70, "\n        ");

        builder.AddMarkupContent(71, "<label>Date of Delivery</label>");
        builder.OpenComponent<BaseTextBox>(72);
        // The date type gives a native date picker whose value is a yyyy-MM-dd string.
        builder.AddComponentParameter(73, "Type", "date");
        builder.AddComponentParameter(74, "value", TransactionView.DateOfDelivery);
        builder.AddComponentParameter(75, "ValueChanged", EventCallback.Factory.Create<string>(this, args => TransactionView.DateOfDelivery = args));
        builder.AddComponentParameter(76, "Placeholder", "Specify date of delivery");
        builder.AddComponentReferenceCapture(77, value => DateOfDeliveryTextBox = (BaseTextBox)value);
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(78, "\n    ");

        builder.OpenElement(79, "div");
        builder.AddAttribute(80, "class", "col-md-6");

        builder.AddMarkupContent(81, "<label>Date of ReDelivery</label>");
        builder.OpenComponent<BaseTextBox>(82);
        builder.AddComponentParameter(83, "Type", "date");
        // A null redelivery date is passed as an empty string so the picker shows no date.
        builder.AddComponentParameter(84, "value", TransactionView.DateOfReDelivery ?? string.Empty);
        builder.AddComponentParameter(85, "ValueChanged", EventCallback.Factory.Create<string>(this, args => TransactionView.DateOfReDelivery = args));
        builder.AddComponentParameter(86, "Placeholder", "Specify date of delivery");
        builder.AddComponentReferenceCapture(87, value => DateOfReDeliveryTextBox = (BaseTextBox)value);
        builder.CloseComponent();
        builder.AddMarkupContent(88, "\n        \n        ");

        builder.AddMarkupContent(89, "<label>Daily Rate</label>");
        builder.OpenComponent<BaseTextBox>(90);
        // Read-only display formatted with "n2", meaning group separators and two decimals in the
        // current culture; for example, 1500 becomes "1,500.00" under en-US.
        builder.AddComponentParameter(91, "value", TransactionView.DailyRate.ToString("n2"));
        builder.AddComponentParameter(92, "Placeholder", "Enter daily rate");
        builder.AddComponentParameter(93, "IsReadOnly", true);
        builder.AddComponentReferenceCapture(94, value => DailyRateTextBox = (BaseTextBox)value);
        builder.CloseComponent();
        builder.AddMarkupContent(95, "\n\n        ");

        builder.AddMarkupContent(96, "<label>Duration of Contract(in days)</label>");
        builder.OpenComponent<BaseTextBox>(97);
        builder.AddComponentParameter(98, "value", TransactionView.DurationOfContractInDays.ToString());
        // Empty or non-numeric text becomes 0, and 0 also fails the positive-duration check in the
        // amount callback.
        builder.AddComponentParameter(99, "ValueChanged", EventCallback.Factory.Create<string>(this, args =>
            TransactionView.DurationOfContractInDays = int.TryParse(args, out var days) ? days : 0));
        builder.AddComponentParameter(100, "Placeholder", "Enter duration of contract(in days)");
        builder.AddComponentReferenceCapture(101, value => DurationOfContractInDaysTextBox = (BaseTextBox)value);
        builder.CloseComponent();
        builder.AddMarkupContent(102, "\n\n        ");

        builder.AddMarkupContent(103, "<label>Total Invoice Amount</label>");
        builder.OpenComponent<BaseTextBox>(104);
        // The total, cabotage fee and exchange rate boxes are read-only and only display loaded or
        // computed values.
        builder.AddComponentParameter(105, "value", TransactionView.TotalInvoiceAmount.ToString("n2"));
        builder.AddComponentParameter(106, "IsReadOnly", true);
        builder.AddComponentParameter(107, "Placeholder", "Total invoice amount");
        builder.AddComponentReferenceCapture(108, value => TotalInvoiceAmountTextBox = (BaseTextBox)value);
        builder.CloseComponent();
        builder.AddMarkupContent(109, "\n\n        ");

        builder.AddMarkupContent(110, "<label>Cabotage Fee</label>");
        builder.OpenComponent<BaseTextBox>(111);
        builder.AddComponentParameter(112, "value", TransactionView.CabotageFee.ToString("n2"));
        builder.AddComponentParameter(113, "IsReadOnly", true);
        builder.AddComponentParameter(114, "Placeholder", "Total invoice amount");
        builder.AddComponentReferenceCapture(115, value => CabotageFeeTextBox = (BaseTextBox)value);
        builder.CloseComponent();
        builder.AddMarkupContent(116, "\n\n        ");

        builder.AddMarkupContent(117, "<label>Exchange Rate</label>");
        builder.OpenComponent<BaseTextBox>(118);
        builder.AddComponentParameter(119, "value", TransactionView.ExchangeRate.ToString("n2"));
        builder.AddComponentParameter(120, "IsReadOnly", true);
        builder.AddComponentParameter(121, "Placeholder", "Total invoice amount");
        builder.AddComponentReferenceCapture(122, value => ExchangeRateTextBox = (BaseTextBox)value);
        builder.CloseComponent();

        // The save button is rendered unless Action is "view", ignoring case; a null Action, as on
        // the new route, counts as not "view".
        if (!(Action?.ToLower().Equals("view") ?? false))
        {
            builder.OpenElement(123, "div");
            builder.AddAttribute(124, "class", "d-flex justify-items-end");
            builder.OpenElement(125, "button");
            builder.AddAttribute(126, "type", "button");
            builder.AddAttribute(127, "class", "btn btn-primary");
            builder.AddAttribute(128, "style", "margin-top: 2rem !important;");
            // Created through EventCallback with this component as the receiver, so the component
            // re-renders after the save finishes and shows any alert.
            builder.AddAttribute(129, "onclick", EventCallback.Factory.Create(this, async () => await SaveTransactionAsync()));
            builder.AddMarkupContent(130, "\n                    Save Changes\n                ");
            builder.CloseElement();
            builder.CloseElement();
        }
        // Closes the right-hand column and then the row that contains both columns.
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(131, "\n");

        builder.OpenElement(132, "div");
        builder.AddAttribute(133, "class", "row");
        builder.OpenElement(134, "div");
        builder.AddAttribute(135, "class", "col");
        // Dismissible alert below the form that shows the message and colour set by the lifecycle
        // and save methods.
        builder.OpenComponent<Alert>(136);
        builder.AddComponentParameter(137, "IsDismissible", true);
        builder.AddComponentParameter(138, "Message", AlertMessage);
        builder.AddComponentParameter(139, "Type", AlertColor);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
    }

    #endregion

    /// <summary>
    /// Attribute subclass whose Mode is InteractiveServer; applied to the class as
    /// [InteractiveServerRenderMode], it makes the component run interactively on the server, where
    /// its event callbacks are handled.
    /// </summary>
    private sealed class InteractiveServerRenderModeAttribute : RenderModeAttribute
    {
        public override IComponentRenderMode Mode => RenderMode.InteractiveServer;
    }
}
