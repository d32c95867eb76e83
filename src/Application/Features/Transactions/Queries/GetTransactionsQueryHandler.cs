/*
 * Lists all transactions with their vessel and company loaded, newest creation time first. Id
 * breaks ties, so rows created at the same instant keep a stable order.
 */
using Application.Data;
using Domain.Features.Transactions;
using Microsoft.EntityFrameworkCore;
using Shared.Results;

namespace Application.Features.Transactions.Queries;

public sealed class GetTransactionsQueryHandler(ApplicationDbContext context)
{
    public async Task<Result<List<Transaction>>> HandleAsync() =>
        Result<List<Transaction>>.Success(await context.Transactions
            .Include(x => x.Vessel)
            .Include(x => x.Company)
            .OrderByDescending(x => x.DateCreated)
            .ThenByDescending(x => x.Id)
            .ToListAsync());
}
