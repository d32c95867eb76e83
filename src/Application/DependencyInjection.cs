/*
 * Registers the SQLite-backed context and, as scoped services, every concrete class in this
 * assembly whose name ends in Handler, so components can inject handlers directly.
 */
using Application.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace Application;

public static class DependencyInjection
{
    public static IServiceCollection AddApplication(this IServiceCollection services, string connectionString)
    {
        services.AddDbContext<ApplicationDbContext>(options => options.UseSqlite(connectionString));

        // Selection goes by name suffix alone, so a class renamed without the Handler ending is no
        // longer injectable.
        var handlers = typeof(DependencyInjection).Assembly.GetTypes()
            .Where(type => type is { IsClass: true, IsAbstract: false } && type.Name.EndsWith("Handler"));
        foreach (var handler in handlers)
        {
            services.AddScoped(handler);
        }

        return services;
    }
}
