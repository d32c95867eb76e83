/*
 * Holds one transaction's fields for display or editing. Setting the contract duration, daily rate
 * or cabotage percentage invokes an optional callback so a listener can recompute derived amounts.
 * TotalInvoiceAmount and CabotageFee are plain settable values that raise nothing.
 */
using System;

namespace Web.Models.Views;

public sealed class TransactionView
{
    private decimal _dailyRate;

    private decimal _cabotageFeeInPercentage;

    private int _durationOfContractInDays;

    public int Id { get; set; }

    public string InvoiceNumber { get; set; } = string.Empty;

    public int VesselId { get; set; }

    public int CompanyId { get; set; }

    public string TimeCharter { get; set; } = string.Empty;

    public string PlaceOfDelivery { get; set; } = string.Empty;

    public string PlaceOfReDelivery { get; set; } = string.Empty;

    public string DateOfDelivery { get; set; } = string.Empty;

    public string? DateOfReDelivery { get; set; }

    public int DurationOfContractInDays
    {
        get => _durationOfContractInDays;
        set
        {
            _durationOfContractInDays = value;
            // The callback runs after the field is stored, so a handler reading the property sees
            // the new value; it fires even when the value is unchanged.
            OnAmountInputChanged?.Invoke();
        }
    }

    public decimal DailyRate
    {
        get => _dailyRate;
        set
        {
            _dailyRate = value;
            OnAmountInputChanged?.Invoke();
        }
    }

    /// <summary>
    /// Assigning this does not invoke OnAmountInputChanged, so a handler can set it without
    /// re-triggering itself.
    /// </summary>
    public decimal TotalInvoiceAmount { get; set; }

    public decimal CabotageFeeInPercentage
    {
        get => _cabotageFeeInPercentage;
        set
        {
            _cabotageFeeInPercentage = value;
            OnAmountInputChanged?.Invoke();
        }
    }

    public decimal CabotageFee { get; set; }

    public decimal ExchangeRate { get; set; }

    /// <summary>
    /// Null means no listener; each of the three input setters skips the call in that case.
    /// </summary>
    public Action? OnAmountInputChanged { get; set; }
}
