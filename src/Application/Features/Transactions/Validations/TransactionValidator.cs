/*
 * Validates raw transaction form input. Dates arrive as strings, so parsing them is part of
 * validation, and the result carries either success or one message.
 */
using Shared.Results;

namespace Application.Features.Transactions.Validations;

public sealed class TransactionValidator(
    string invoiceNumber,
    int vesselId,
    int companyId,
    string timeCharter,
    string placeOfDelivery,
    string dateOfDelivery,
    string? dateOfReDelivery,
    int durationOfContractInDays,
    decimal dailyRate)
{
    /// <summary>Checks the rules in the form's order and fails with the first broken rule's message.</summary>
    public Result Validate()
    {
        var hasReDelivery = !string.IsNullOrWhiteSpace(dateOfReDelivery);
        // A default is needed for definite assignment. The value is read only after hasReDelivery
        // is true and the parse has succeeded, because the && conditions short-circuit.
        DateTime reDelivery = default;

        var message =
            string.IsNullOrWhiteSpace(invoiceNumber) ? "Invoice number is required." :
            vesselId <= 0 ? "Please select a vessel." :
            companyId <= 0 ? "Please select a vendor." :
            string.IsNullOrWhiteSpace(timeCharter) ? "Time charter is required." :
            string.IsNullOrWhiteSpace(placeOfDelivery) || placeOfDelivery == "0" ? "Place of delivery is required." :
            !DateTime.TryParse(dateOfDelivery, out var delivery) ? "Date of delivery is not a valid date." :
            hasReDelivery && !DateTime.TryParse(dateOfReDelivery, out reDelivery) ? "Date of redelivery is not a valid date." :
            hasReDelivery && reDelivery < delivery ? "Date of redelivery cannot be before the date of delivery." :
            durationOfContractInDays <= 0 ? "Duration of contract must be greater than 0." :
            dailyRate <= 0 ? "Daily rate must be greater than 0." :
            null;

        return message is null ? Result.Success() : Result.Failure(message);
    }
}
