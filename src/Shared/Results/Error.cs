/*
 * Error record holding a description; the shared None instance stands for no error.
 */
namespace Shared.Results;

public sealed record Error(string Description)
{
    public static readonly Error None = new(string.Empty);
}
