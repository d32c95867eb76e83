/*
 * Renames an existing vessel type. The description is checked before the database is read, so a
 * blank description fails even for an unknown id.
 */
using Application.Data;
using Shared.Results;

namespace Application.Features.VesselTypes.Commands;

public sealed record UpdateVesselTypeCommand(int Id, string Description);

public sealed class UpdateVesselTypeCommandHandler(ApplicationDbContext context)
{
    /// <summary>
    /// It is internal so the create handler in this assembly can return the same message.
    /// </summary>
    internal const string DescriptionRequired = "Description is required.";

    public async Task<Result> HandleAsync(UpdateVesselTypeCommand command)
    {
        if (string.IsNullOrWhiteSpace(command.Description))
        {
            return Result.Failure(DescriptionRequired);
        }

        var vesselType = await context.VesselTypes.FindAsync(command.Id);
        if (vesselType is null)
        {
            return Result.Failure("Vessel type not found.");
        }

        // The description is trimmed to match how the create handler stores it.
        vesselType.Description = command.Description.Trim();
        await context.SaveChangesAsync();
        return Result.Success();
    }
}
