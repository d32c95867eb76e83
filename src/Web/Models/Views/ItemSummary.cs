/*
 * Record pairing a title with a decimal value and a float percentage change.
 */
namespace Web.Models.Views;

public sealed record ItemSummary(
    string Title,
    decimal Value,
    float ChangeInPercentage);
