/*
 * Holds a shared message for operations that complete successfully.
 */
namespace Shared.Utils;

public static class StringUtils
{
    public static readonly string OperationCompleted = "Operation completed successfully.";
}
