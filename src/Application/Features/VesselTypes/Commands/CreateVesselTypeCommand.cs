/*
 * Adds a vessel type after rejecting a blank or whitespace description, and stores the description
 * trimmed. The error text comes from the update handler's constant, so both handlers report the
 * same message.
 */
using Application.Data;
using Domain.Features.VesselTypes;
using Shared.Results;

namespace Application.Features.VesselTypes.Commands;

public sealed record CreateVesselTypeCommand(string Description);

public sealed class CreateVesselTypeCommandHandler(ApplicationDbContext context)
{
    public async Task<Result> HandleAsync(CreateVesselTypeCommand command)
    {
        if (string.IsNullOrWhiteSpace(command.Description))
        {
            return Result.Failure(UpdateVesselTypeCommandHandler.DescriptionRequired);
        }

        context.VesselTypes.Add(new VesselType { Description = command.Description.Trim() });
        await context.SaveChangesAsync();
        return Result.Success();
    }
}
