/*
 * Entity for a vessel, identified by key and linked to its vessel type by foreign key. The
 * navigation is nullable and is loaded only where a query includes it.
 */
using Domain.Features.VesselTypes;

namespace Domain.Features.Vessels;

public sealed class Vessel
{
    public int Id { get; set; }

    public string IMONumber { get; set; } = string.Empty;

    public string MMSI { get; set; } = string.Empty;

    public string ShipName { get; set; } = string.Empty;

    public int VesselTypeId { get; set; }

    public VesselType? VesselType { get; set; }

    public string OperatingStatus { get; set; } = string.Empty;

    public int YearOfBuild { get; set; }
}
