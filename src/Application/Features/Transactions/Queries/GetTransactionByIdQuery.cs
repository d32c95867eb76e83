/*
 * Looks up one transaction by key and fails with a message when none exists. FindAsync does not
 * include related data, so Vessel and Company are not loaded by this query.
 */
using Application.Data;
using Domain.Features.Transactions;
using Shared.Results;

namespace Application.Features.Transactions.Queries;

public sealed record GetTransactionByIdQuery(int Id);

public sealed class GetTransactionByIdQueryHandler(ApplicationDbContext context)
{
    public async Task<Result<Transaction>> HandleAsync(GetTransactionByIdQuery query)
    {
        var transaction = await context.Transactions.FindAsync(query.Id);
        return transaction is null
            ? Result<Transaction>.Failure("Transaction not found.")
            : Result<Transaction>.Success(transaction);
    }
}
