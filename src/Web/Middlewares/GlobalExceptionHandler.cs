/*
 * Logs any unhandled exception with its message and reports it as handled. Returning true tells
 * ASP.NET Core to skip later exception handlers, and nothing is written to the response.
 */
using Microsoft.AspNetCore.Diagnostics;

namespace Web.Middlewares;

public sealed class GlobalExceptionHandler(ILogger<GlobalExceptionHandler> logger) : IExceptionHandler
{
    private readonly ILogger<GlobalExceptionHandler> _logger = logger;

    public ValueTask<bool> TryHandleAsync(
        HttpContext httpContext,
        Exception exception,
        CancellationToken cancellationToken
    )
    {
        _logger.LogError(exception,
            "Error occurred: {Message}",
            exception.Message
        );
        return ValueTask.FromResult(true);
    }
}
