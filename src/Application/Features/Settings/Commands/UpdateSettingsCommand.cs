/*
 * Overwrites the cabotage fee percentage and the daily rate of the settings row with the given id.
 * Transactions saved afterwards use the new percentage; stored transactions keep their old fee
 * until they are saved again.
 */
using Application.Data;
using Shared.Results;

namespace Application.Features.Settings.Commands;

public sealed record UpdateSettingsCommand(int Id, decimal CabotageFeeInPercentage, decimal DailyRate);

public sealed class UpdateSettingsCommandHandler(ApplicationDbContext context)
{
    public async Task<Result> HandleAsync(UpdateSettingsCommand command)
    {
        var setting = await context.Settings.FindAsync(command.Id);
        if (setting is null)
        {
            return Result.Failure("Settings not found.");
        }

        setting.CabotageFeeInPercentage = command.CabotageFeeInPercentage;
        setting.DailyRate = command.DailyRate;
        await context.SaveChangesAsync();
        return Result.Success();
    }
}
