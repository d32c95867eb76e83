/*
 * Holds only a key; the UI state service exposes it as the current user.
 */
namespace Domain.Features.Users;

public sealed class User
{
    public int Id { get; set; }
}
