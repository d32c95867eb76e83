/*
 * Lists every exchange rate, newest value date first. The query record carries no data and only
 * serves as the handler's parameter type.
 */
using Application.Data;
using Domain.Features.ExchangeRates;
using Microsoft.EntityFrameworkCore;
using Shared.Results;

namespace Application.Features.ExchangeRates.Queries;

public sealed record GetExchangeRatesQuery;

public sealed class GetExchangeRatesQueryHandler(ApplicationDbContext context)
{
    public async Task<Result<List<ExchangeRate>>> HandleAsync(GetExchangeRatesQuery query) =>
        Result<List<ExchangeRate>>.Success(await context.ExchangeRates.OrderByDescending(x => x.ValueDate).ToListAsync());
}
