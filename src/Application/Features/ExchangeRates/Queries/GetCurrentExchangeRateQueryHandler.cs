/*
 * Picks the rate in force today, which is the latest value date not after today's midnight. With
 * rates valued five days ago and tomorrow, it returns the first. With no such row it still
 * succeeds, holding null.
 */
using Application.Data;
using Domain.Features.ExchangeRates;
using Microsoft.EntityFrameworkCore;
using Shared.Results;

namespace Application.Features.ExchangeRates.Queries;

public sealed class GetCurrentExchangeRateQueryHandler(ApplicationDbContext context)
{
    public async Task<Result<ExchangeRate?>> HandleAsync() =>
        Result<ExchangeRate?>.Success(await context.ExchangeRates
            .Where(x => x.ValueDate <= DateTime.Today)
            .OrderByDescending(x => x.ValueDate)
            .FirstOrDefaultAsync());
}
