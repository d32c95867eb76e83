/*
 * Carries a vessel type's string identifier and description, both defaulting to empty strings.
 */
namespace Web.Models.Views;

public class VesselTypeView
{
    public string Id { get; set; } = string.Empty;

    public string Description { get; set; } = string.Empty;
}
