/*
 * Checks the application rules without any UI: the transaction validator one broken field at a
 * time, the handlers resolved from the test container against the in-memory database, and the
 * global exception handler with a logger that records what it receives.
 */
using Application.Features.ExchangeRates.Commands;
using Application.Features.ExchangeRates.Queries;
using Application.Features.Settings.Commands;
using Application.Features.Settings.Queries;
using Application.Features.Transactions.Commands;
using Application.Features.Transactions.Queries;
using Application.Features.Transactions.Validations;
using Application.Features.VesselTypes.Commands;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Shared.Results;
using Web.Middlewares;

namespace Web.Tests;

public sealed class RuleTests : AppTestContext
{
    /// <summary>
    /// Each case breaks only the named field and leaves the rest valid. The empty case breaks
    /// nothing, so it expects no error and an empty description.
    /// </summary>
    [Theory]
    [InlineData("", null)]
    [InlineData("invoice", "Invoice number is required.")]
    [InlineData("vessel", "Please select a vessel.")]
    [InlineData("vendor", "Please select a vendor.")]
    [InlineData("charter", "Time charter is required.")]
    [InlineData("place", "Place of delivery is required.")]
    [InlineData("delivery", "Date of delivery is not a valid date.")]
    [InlineData("redelivery", "Date of redelivery is not a valid date.")]
    [InlineData("order", "Date of redelivery cannot be before the date of delivery.")]
    [InlineData("duration", "Duration of contract must be greater than 0.")]
    [InlineData("rate", "Daily rate must be greater than 0.")]
    public void Validator_fails_with_the_broken_rules_message(string broken, string? message)
    {
        // A place of "0" counts as no place chosen. "12/40/2026" is not a real date. A redelivery
        // of 2026-11-30 falls before the 2026-12-01 delivery, and a null redelivery is accepted.
        var result = new TransactionValidator(
            broken == "invoice" ? " " : "INV-1",
            broken == "vessel" ? 0 : 1,
            broken == "vendor" ? 0 : 1,
            broken == "charter" ? "" : "TC-1",
            broken == "place" ? "0" : "Apapa",
            broken == "delivery" ? "" : "2026-12-01",
            broken switch { "redelivery" => "12/40/2026", "order" => "2026-11-30", _ => null },
            broken == "duration" ? 0 : 10,
            broken == "rate" ? 0 : 5000).Validate();

        Assert.Equal(message is not null, result.HasError);
        Assert.Equal(message ?? string.Empty, result.Error.Description);
    }

    [Fact]
    public async Task Current_exchange_rate_is_the_latest_that_is_not_in_the_future()
    {
        // An empty rate table is a success whose value is null, not an error.
        var query = Handler<GetCurrentExchangeRateQueryHandler>();
        var none = await query.HandleAsync();
        Assert.True(none.IsSuccess);
        Assert.Null(none.Value);

        using (var db = NewDb())
        {
            // Of the rates dated five days back, today and tomorrow, the query should return
            // today's 20. Tomorrow's 30 is later but is skipped because it lies in the future.
            db.ExchangeRates.AddRange(
                new() { ValueDate = DateTime.Today.AddDays(-5), Rate = 10 },
                new() { ValueDate = DateTime.Today, Rate = 20 },
                new() { ValueDate = DateTime.Today.AddDays(1), Rate = 30 });
            db.SaveChanges();
        }

        Assert.Equal(20, (await query.HandleAsync()).Value!.Rate);
    }

    [Fact]
    public async Task Unknown_ids_missing_settings_and_empty_descriptions_are_errors()
    {
        var when = new DateTime(2026, 12, 1);
        // Id 99 matches no seeded row, and descriptions made only of whitespace or left empty are
        // rejected when creating and when renaming.
        Result[] results =
        [
            await Handler<GetTransactionByIdQueryHandler>().HandleAsync(new(99)),
            await Handler<UpdateTransactionCommandHandler>().HandleAsync(new(99, "I", 1, 1, "T", "Apapa", "Onne", when, null, 1, 1, 1)),
            await Handler<UpdateExchangeRateCommandHandler>().HandleAsync(new(99, when, 1)),
            await Handler<UpdateSettingsCommandHandler>().HandleAsync(new(99, 1, 1)),
            await Handler<UpdateVesselTypeCommandHandler>().HandleAsync(new(99, "Barge")),
            await Handler<CreateVesselTypeCommandHandler>().HandleAsync(new(" ")),
            await Handler<UpdateVesselTypeCommandHandler>().HandleAsync(new(1, ""))
        ];
        Assert.Equal(
            ["Transaction not found.", "Transaction not found.", "Exchange rate not found.", "Settings not found.",
             "Vessel type not found.", "Description is required.", "Description is required."],
            results.Select(r => r.Error.Description));

        using (var db = NewDb())
        {
            // With every settings row removed, both the settings query and adding a transaction
            // report that settings are missing.
            db.Settings.RemoveRange(db.Settings);
            db.SaveChanges();
        }
        Assert.Equal("Settings not found.", (await Handler<GetSettingsQueryHandler>().HandleAsync()).Error.Description);
        var add = await Handler<AddTransactionCommandHandler>().HandleAsync(new("I", 1, 1, "T", "Apapa", "Onne", when, null, 1, 1, 1));
        Assert.Equal("Settings not found.", add.Error.Description);
    }

    [Fact]
    public async Task Global_exception_handler_logs_the_error()
    {
        var logger = new ListLogger();
        var error = new InvalidOperationException("boom");

        var handled = await new GlobalExceptionHandler(logger).TryHandleAsync(new DefaultHttpContext(), error, CancellationToken.None);

        Assert.True(handled);
        // The handler is expected to log exactly one entry, at Error level, carrying the same
        // exception instance it was given.
        Assert.Equal((LogLevel.Error, error), Assert.Single(logger.Entries));
    }

    /// <summary>
    /// Keeps only the level and exception of each log call. IsEnabled always returns true, so no
    /// entry is filtered out, and BeginScope returns no scope.
    /// </summary>
    private sealed class ListLogger : ILogger<GlobalExceptionHandler>
    {
        public List<(LogLevel, Exception?)> Entries { get; } = [];

        public IDisposable? BeginScope<TState>(TState state) where TState : notnull => null;

        public bool IsEnabled(LogLevel logLevel) => true;

        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception? exception, Func<TState, Exception?, string> formatter) =>
            Entries.Add((logLevel, exception));
    }
}
