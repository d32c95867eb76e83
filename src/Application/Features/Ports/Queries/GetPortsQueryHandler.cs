/*
 * Returns all ports sorted by name as a successful result, or an empty list when there are none.
 */
using Application.Data;
using Domain.Features.Ports;
using Microsoft.EntityFrameworkCore;
using Shared.Results;

namespace Application.Features.Ports.Queries;

public sealed class GetPortsQueryHandler(ApplicationDbContext context)
{
    public async Task<Result<List<Port>>> HandleAsync() =>
        Result<List<Port>>.Success(await context.Ports.OrderBy(x => x.Name).ToListAsync());
}
