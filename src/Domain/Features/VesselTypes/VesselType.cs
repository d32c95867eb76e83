/*
 * Entity for a vessel type: a key and a description that the handlers store trimmed.
 */
namespace Domain.Features.VesselTypes;

public sealed class VesselType
{
    public int Id { get; set; }

    public string Description { get; set; } = string.Empty;
}
