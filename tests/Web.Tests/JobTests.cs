/*
 * Drives the feature pages through bUnit on AppTestContext, so each page runs on the real handlers
 * and a fresh in-memory database. The tests expect reference rows such as vessels, companies,
 * ports, vessel types and a settings row to exist as soon as the database is created, and they add
 * only transactions and exchange rates themselves. Each test checks the page's markup, then reads
 * the stored rows back through NewDb, so it sees what was saved rather than what the page still
 * holds.
 */
using AngleSharp.Dom;
using Bunit;
using Domain.Features.Transactions;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Web.Components.Features.ExchangeRates;
using Web.Components.Features.Ports;
using Web.Components.Features.Settings;
using Web.Components.Features.Transactions;
using Web.Components.Features.Vessels;
using Web.Components.Features.VesselTypes;
using Web.Components.Layout;

namespace Web.Tests;

public sealed class JobTests : AppTestContext
{
    /// <summary>
    /// Stores a transaction for vessel 1 and company 2 with fixed fields and the given creation
    /// date and amounts, and returns its generated Id. Its context is disposed before the page
    /// renders.
    /// </summary>
    private int SeedTransaction(DateTime dateCreated, decimal total, decimal cabotage)
    {
        using var db = NewDb();
        var transaction = new Transaction
        {
            InvoiceNumber = "INV-7", VesselId = 1, CompanyId = 2, TimeCharter = "TC-7",
            PlaceOfDelivery = "Onne", PlaceOfReDelivery = "Warri", DateOfDelivery = new DateTime(2026, 11, 2),
            DurationOfContractInDays = 3, DailyRate = 1000, TotalInvoiceAmount = total, CabotageFee = cabotage,
            ExchangeRate = 1234, DateCreated = dateCreated
        };
        db.Transactions.Add(transaction);
        db.SaveChanges();
        return transaction.Id;
    }

    /// <summary>
    /// Takes the first button whose text contains the given text; First throws if no button
    /// matches.
    /// </summary>
    private static IElement Button<T>(IRenderedComponent<T> cut, string text) where T : IComponent =>
        cut.FindAll("button").First(b => b.TextContent.Contains(text));

    private static IElement Input<T>(IRenderedComponent<T> cut, string placeholder) where T : IComponent =>
        cut.Find($"input[placeholder='{placeholder}']");

    [Fact]
    public void Overview_lists_transactions_with_names_totals_and_links()
    {
        // The second card and the fourth card count only the transaction created now and leave out
        // the one from ten days back. The first and third cards sum both: 3000 + 1000 = 4,000.00
        // and 60 + 20 = 80.00.
        var recent = SeedTransaction(DateTime.UtcNow, 3000, 60);
        SeedTransaction(DateTime.UtcNow.AddDays(-10), 1000, 20);

        var cut = Render<TransactionListComponent>();

        var rows = cut.FindAll("tbody tr");
        Assert.Equal(2, rows.Count);
        Assert.Contains("MV Bonny Star", rows[0].TextContent);
        Assert.Contains("Delta Offshore Logistics Ltd", rows[0].TextContent);
        var cards = cut.FindAll(".card h5").Select(x => x.TextContent).ToList();
        Assert.Equal(["4,000.00", "3,000.00", "80.00", "60.00"], cards);
        var links = cut.FindAll("a").Select(a => a.GetAttribute("href")).ToList();
        Assert.Contains("http://localhost/transactions/new", links);
        Assert.Contains($"http://localhost/transactions/{recent}/view", links);
        Assert.Contains($"http://localhost/transactions/{recent}/edit", links);
    }

    [Fact]
    public void Add_transaction_shows_the_validator_message_then_stores_the_amounts_it_showed()
    {
        using (var db = NewDb())
        {
            // Dated yesterday, this is the latest rate that is not in the future, so the new
            // transaction takes 1500.
            db.ExchangeRates.Add(new() { ValueDate = DateTime.Today.AddDays(-1), Rate = 1500 });
            db.SaveChanges();
        }
        var cut = Render<TransactionUpdateComponent>();

        // Saving an empty form shows the message of the first rule it breaks, and nothing is
        // stored.
        Button(cut, "Save Changes").Click();
        Assert.Equal("Invoice number is required.", cut.Find(".alert").TextContent.Trim());

        // The selects come in this order: vessel, vendor, place of delivery, place of redelivery.
        // They are looked up again after each change rather than reusing the list found earlier.
        var selects = cut.FindAll("select");
        Assert.Contains("MV Niger Swift", selects[0].TextContent);
        Assert.Contains("Delta Offshore Logistics Ltd", selects[1].TextContent);
        selects[0].Change("2");
        cut.FindAll("select")[1].Change("1");
        cut.FindAll("select")[2].Change("Apapa");
        cut.FindAll("select")[3].Change("Onne");
        Input(cut, "Enter invoice number").Input("INV-100");
        Input(cut, "Enter time charter").Input("TC-100");
        cut.FindAll("input[type=date]")[0].Input("2026-12-01");
        // A duration that does not parse leaves the total at 0.00 instead of raising an error.
        Input(cut, "Enter duration of contract(in days)").Input("twelve");
        Assert.Equal("0.00", Input(cut, "Total invoice amount").GetAttribute("value"));
        Input(cut, "Enter duration of contract(in days)").Input("12");

        var shown = cut.FindAll("input[disabled]").Select(x => x.GetAttribute("value")).ToList();
        // The disabled fields show daily rate 5,000.00, total 12 × 5,000 = 60,000.00, cabotage 2%
        // of 60,000 = 1,200.00, and the 1,500.00 rate seeded above.
        Assert.Equal(["5,000.00", "60,000.00", "1,200.00", "1,500.00"], shown);

        Button(cut, "Save Changes").Click();

        using var check = NewDb();
        var stored = Assert.Single(check.Transactions);
        Assert.Equal(("INV-100", 2, 1, "Apapa"), (stored.InvoiceNumber, stored.VesselId, stored.CompanyId, stored.PlaceOfDelivery));
        // The stored amounts equal the ones the page showed before saving.
        Assert.Equal((60000m, 1200m, 1500m), (stored.TotalInvoiceAmount, stored.CabotageFee, stored.ExchangeRate));
        Assert.Equal("http://localhost/transactions", Services.GetRequiredService<NavigationManager>().Uri);
    }

    [Fact]
    public void View_transaction_shows_its_fields_without_save_and_a_new_one_starts_empty()
    {
        var id = SeedTransaction(DateTime.UtcNow, 3000, 60);

        // Action "view" fills the form from the stored record and shows no Save Changes button.
        var cut = Render<TransactionUpdateComponent>(p => p.Add(x => x.Id, id).Add(x => x.Action, "view"));

        Assert.Equal("INV-7", Input(cut, "Enter invoice number").GetAttribute("value"));
        // The date input holds the date as yyyy-MM-dd.
        Assert.Equal("2026-11-02", cut.FindAll("input[type=date]")[0].GetAttribute("value"));
        Assert.Equal("3,000.00", Input(cut, "Total invoice amount").GetAttribute("value"));
        Assert.DoesNotContain(cut.FindAll("button"), b => b.TextContent.Contains("Save Changes"));

        // Rendering again with Id and Action set to null clears the form back to an empty new
        // transaction.
        cut.Render(p => p.Add(x => x.Id, null).Add(x => x.Action, null));
        Assert.Equal("", Input(cut, "Enter invoice number").GetAttribute("value"));
    }

    [Fact]
    public void Edit_transaction_updates_it_and_keeps_its_creation_data()
    {
        var created = DateTime.UtcNow.AddDays(-2);
        var id = SeedTransaction(created, 3000, 60);

        var cut = Render<TransactionUpdateComponent>(p => p.Add(x => x.Id, id).Add(x => x.Action, "edit"));
        // With the record's own daily rate of 1000, 5 days give 5,000, and cabotage at 2% gives
        // 100. The creation date and the exchange rate of 1234 stay as they were seeded.
        Input(cut, "Enter duration of contract(in days)").Input("5");
        Button(cut, "Save Changes").Click();

        using var db = NewDb();
        var stored = db.Transactions.Single();
        Assert.Equal((5, 5000m, 100m), (stored.DurationOfContractInDays, stored.TotalInvoiceAmount, stored.CabotageFee));
        Assert.Equal((created, 1234m), (stored.DateCreated, stored.ExchangeRate));
        Assert.Equal("http://localhost/transactions", Services.GetRequiredService<NavigationManager>().Uri);
    }

    [Fact]
    public void Exchange_rates_are_added_and_edited_in_the_dialog()
    {
        var cut = Render<ExchangeRateListComponent>();

        // The dialog checks its fields in this order: value date required, rate required, rate
        // must parse. It stays open with an alert until all three pass.
        Button(cut, "Add New Exchange Rate").Click();
        Assert.Equal("Add new exchange rate", cut.Find(".modal-title").TextContent);
        cut.Find(".modal-footer button").Click();
        Assert.Equal("Value date is required.", cut.Find(".modal .alert").TextContent.Trim());

        cut.Find(".modal input[type=date]").Input("2026-12-01");
        cut.Find(".modal-footer button").Click();
        Assert.Equal("Exchange rate is required.", cut.Find(".modal .alert").TextContent.Trim());
        Input(cut, "Specify exchange rate").Input("abc");
        cut.Find(".modal-footer button").Click();
        Assert.Equal("Invalid exchange rate.", cut.Find(".modal .alert").TextContent.Trim());

        Input(cut, "Specify exchange rate").Input("1500.5");
        cut.Find(".modal-footer button").Click();
        Assert.Empty(cut.FindAll(".modal"));
        // The list shows the date as dd-MM-yyyy and the rate with grouping and two decimals.
        Assert.Contains("01-12-2026", cut.Find("tbody tr").TextContent);
        Assert.Contains("1,500.50", cut.Find("tbody tr").TextContent);

        // Clicking the row's span reopens the dialog on that rate, showing its raw value 1500.5.
        cut.Find("tbody tr span").Click();
        Assert.Equal("1500.5", Input(cut, "Specify exchange rate").GetAttribute("value"));
        Input(cut, "Specify exchange rate").Input("1600");
        cut.Find(".modal-footer button").Click();

        Assert.Contains("1,600.00", cut.Find("tbody tr").TextContent);
        using var db = NewDb();
        // Editing changes the one existing row instead of adding a second one.
        Assert.Equal(1600m, db.ExchangeRates.Single().Rate);
    }

    [Fact]
    public void Ports_are_listed_by_name()
    {
        var cut = Render<PortListComponent>();

        // The second cell of each row holds the port name.
        var names = cut.FindAll("tbody tr").Select(r => r.Children[1].TextContent).ToList();
        Assert.Equal(["Apapa", "Onne", "Warri"], names);
    }

    [Fact]
    public void Settings_are_shown_and_updated()
    {
        var cut = Render<SettingsComponent>();
        // The seeded cabotage percentage is shown as 2.0.
        Assert.Equal("2.0", Input(cut, "Enter Cabotage Fee in Percentage").GetAttribute("value"));

        Input(cut, "Enter Cabotage Fee in Percentage").Input("abc");
        Button(cut, "Save Changes").Click();
        // One message covers both fields, whichever of them fails to parse.
        Assert.Equal("Invalid cabotage fee in percentage or daily rate.", cut.Find(".alert").TextContent.Trim());

        Input(cut, "Enter Cabotage Fee in Percentage").Input("7.5");
        Input(cut, "Enter Daily Rate").Input("6000");
        Button(cut, "Save Changes").Click();
        Assert.Equal("Successfully updated settings...", cut.Find(".alert").TextContent.Trim());

        using var db = NewDb();
        var setting = db.Settings.Single();
        Assert.Equal((7.5m, 6000m), (setting.CabotageFeeInPercentage, setting.DailyRate));

        // With the settings row deleted, a freshly rendered page reports "Settings not found."
        // when saving.
        db.Settings.Remove(setting);
        db.SaveChanges();
        cut = Render<SettingsComponent>();
        Button(cut, "Save Changes").Click();
        Assert.Equal("Settings not found.", cut.Find(".alert").TextContent.Trim());
    }

    [Fact]
    public void Vessel_types_are_created_and_renamed()
    {
        // With no Id the page creates a vessel type; with Id 1 it renames that row. The new
        // "Barge" sorts third by Id, after the two seeded types.
        var cut = Render<VesselTypeUpdateComponent>();
        Input(cut, "Enter vessel type").Input("Barge");
        Button(cut, "Save Changes").Click();
        Assert.Equal("Operation completed successfully.", cut.Find(".alert").TextContent.Trim());

        cut = Render<VesselTypeUpdateComponent>(p => p.Add(x => x.Id, 1));
        Input(cut, "Enter vessel type").Input("Harbour Tug");
        Button(cut, "Save Changes").Click();

        using var db = NewDb();
        Assert.Equal(["Harbour Tug", "Crew Boat", "Barge"], db.VesselTypes.OrderBy(x => x.Id).Select(x => x.Description).ToList());
    }

    [Fact]
    public void Vessels_are_listed_with_their_type()
    {
        var cut = Render<VesselListComponent>();

        var first = cut.FindAll("tbody tr")[0].Children.Select(c => c.TextContent.Trim()).ToList();
        // Only the first seven cells are compared.
        Assert.Equal(["1", "9234567", "657123456", "MV Bonny Star", "Tug Boat", "Active", "2012"], first.Take(7));
    }

    [Fact]
    public void Layout_shows_the_menu_and_the_breadcrumb_of_the_page_on_screen()
    {
        // Wraps a page component in a RenderFragment so that it can be passed to the layout as its
        // Body.
        static RenderFragment Page<T>() where T : IComponent => b => { b.OpenComponent<T>(0); b.CloseComponent(); };

        var cut = Render<MainLayout>(p => p.Add(x => x.Body, Page<TransactionListComponent>()));

        var menu = cut.FindAll("nav a").Select(a => a.GetAttribute("href")).ToList();
        // The menu hrefs are relative paths, without a leading slash.
        Assert.Equal(["transactions", "vessels", "vessel-types/new", "ports", "exchange-rates", "settings"], menu);
        // The list page has a single crumb. The update page adds a link back to "transactions" and
        // an "Add New Transaction" crumb, and the vessel type page shows no crumbs at all.
        Assert.Equal("Transactions", cut.Find(".breadcrumb").TextContent.Trim());

        cut.Render(p => p.Add(x => x.Body, Page<TransactionUpdateComponent>()));
        Assert.Equal("transactions", cut.Find(".breadcrumb a").GetAttribute("href"));
        Assert.Equal(["Transactions", "Add New Transaction"], cut.FindAll(".breadcrumb li").Select(x => x.TextContent.Trim()));

        cut.Render(p => p.Add(x => x.Body, Page<VesselTypeUpdateComponent>()));
        Assert.Empty(cut.FindAll(".breadcrumb li"));
    }
}
