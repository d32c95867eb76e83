using Application;
using Application.Data;
using Bunit;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Web.Services;

namespace Web.Tests;

/// <summary>A bUnit context with the services joined as Program.cs joins them, on a private in-memory SQLite database.</summary>
public abstract class AppTestContext : BunitContext
{
    private readonly SqliteConnection _keepAlive;

    protected AppTestContext()
    {
        // The GUID name gives each test its own in-memory database. Cache=Shared lets every
        // connection opened with this string see the same one.
        var connectionString = $"Data Source={Guid.NewGuid()};Mode=Memory;Cache=Shared";
        // An in-memory database lives only while a connection to it is open, so this one is held
        // until Dispose.
        _keepAlive = new SqliteConnection(connectionString);
        _keepAlive.Open();

        Services.AddApplication(connectionString);
        Services.AddScoped<IUIStateService, UIStateService>();

        // Builds the schema and the model's seed data, whose rows the tests rely on.
        using var db = NewDb();
        db.Database.EnsureCreated();
    }

    /// <summary>A context of its own, so that reads see what is stored rather than what a page holds.</summary>
    protected ApplicationDbContext NewDb() => new(Services.GetRequiredService<DbContextOptions<ApplicationDbContext>>());

    protected T Handler<T>() where T : notnull => Services.GetRequiredService<T>();

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        // Closed after the services are disposed, so the database is dropped only once nothing
        // uses it.
        _keepAlive.Dispose();
    }
}
