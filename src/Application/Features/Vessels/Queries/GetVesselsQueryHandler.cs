/*
 * Returns all vessels with their vessel type loaded, sorted by ship name, always as a successful
 * result.
 */
using Application.Data;
using Domain.Features.Vessels;
using Microsoft.EntityFrameworkCore;
using Shared.Results;

namespace Application.Features.Vessels.Queries;

public sealed class GetVesselsQueryHandler(ApplicationDbContext context)
{
    public async Task<Result<List<Vessel>>> HandleAsync() =>
        Result<List<Vessel>>.Success(await context.Vessels.Include(x => x.VesselType).OrderBy(x => x.ShipName).ToListAsync());
}
