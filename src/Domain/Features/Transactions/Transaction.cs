/*
 * Entity for a charter transaction. It links a vessel and a company by foreign key and holds the
 * amounts the transaction writer derives.
 */
using Domain.Features.Companies;
using Domain.Features.Vessels;

namespace Domain.Features.Transactions;

public sealed class Transaction
{
    public int Id { get; set; }

    public string InvoiceNumber { get; set; } = string.Empty;

    public int VesselId { get; set; }

    /// <summary>
    /// The null! initializer only satisfies nullable checks. The navigation is filled only when a
    /// query includes it, as the list query does.
    /// </summary>
    public Vessel Vessel { get; set; } = null!;

    public int CompanyId { get; set; }

    public Company Company { get; set; } = null!;

    public string TimeCharter { get; set; } = string.Empty;

    public string PlaceOfDelivery { get; set; } = string.Empty;

    public string PlaceOfReDelivery { get; set; } = string.Empty;

    public DateTime DateOfDelivery { get; set; }

    public DateTime? DateOfReDelivery { get; set; }

    public int DurationOfContractInDays { get; set; }

    public decimal DailyRate { get; set; }

    public decimal TotalInvoiceAmount { get; set; }

    public decimal CabotageFee { get; set; }

    /// <summary>
    /// The rate is copied at creation and is 0 when no rate applied, so later rate changes do not
    /// alter it.
    /// </summary>
    public decimal ExchangeRate { get; set; }

    public DateTime DateCreated { get; set; }

    public int UserId { get; set; }
}
