/*
 * Returns all companies sorted by full name, always as a successful result; an empty table gives
 * an empty list.
 */
using Application.Data;
using Domain.Features.Companies;
using Microsoft.EntityFrameworkCore;
using Shared.Results;

namespace Application.Features.Companies.Queries;

public sealed class GetCompaniesQueryHandler(ApplicationDbContext context)
{
    public async Task<Result<List<Company>>> HandleAsync() =>
        Result<List<Company>>.Success(await context.Companies.OrderBy(x => x.FullName).ToListAsync());
}
