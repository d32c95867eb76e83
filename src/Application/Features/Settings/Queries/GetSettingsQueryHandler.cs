/*
 * Reads the settings row with the lowest id, and fails with a message when the table is empty. The
 * transaction writer stops on that failure.
 */
using Application.Data;
using Domain.Features.Settings;
using Microsoft.EntityFrameworkCore;
using Shared.Results;

namespace Application.Features.Settings.Queries;

public sealed class GetSettingsQueryHandler(ApplicationDbContext context)
{
    public async Task<Result<Setting>> HandleAsync()
    {
        var setting = await context.Settings.OrderBy(x => x.Id).FirstOrDefaultAsync();
        return setting is null
            ? Result<Setting>.Failure("Settings not found.")
            : Result<Setting>.Success(setting);
    }
}
