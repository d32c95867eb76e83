/*
 * Defines the Entity Framework Core context, which exposes one set per entity and seeds fixed
 * starter rows when the model is built. Each set is a computed property over Set<T>(), so every
 * read returns the context's own set and no field holds it. The seed fills one settings row, three
 * ports, two companies, two vessel types and two vessels, and each seeded vessel points at a
 * seeded vessel type by id.
 */
using Domain.Features.Companies;
using Domain.Features.ExchangeRates;
using Domain.Features.Ports;
using Domain.Features.Settings;
using Domain.Features.Transactions;
using Domain.Features.Vessels;
using Domain.Features.VesselTypes;
using Microsoft.EntityFrameworkCore;

namespace Application.Data;

public sealed class ApplicationDbContext(DbContextOptions<ApplicationDbContext> options) : DbContext(options)
{
    public DbSet<Company> Companies => Set<Company>();
    public DbSet<ExchangeRate> ExchangeRates => Set<ExchangeRate>();
    public DbSet<Port> Ports => Set<Port>();
    public DbSet<Setting> Settings => Set<Setting>();
    public DbSet<Transaction> Transactions => Set<Transaction>();
    public DbSet<VesselType> VesselTypes => Set<VesselType>();
    public DbSet<Vessel> Vessels => Set<Vessel>();

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // The settings row has the lowest id, and that is the row the settings query reads.
        // CabotageFeeInPercentage is a percent, so 2 here means 2 percent of an invoice total.
        modelBuilder.Entity<Setting>().HasData(
            new Setting { Id = 1, CabotageFeeInPercentage = 2, DailyRate = 5000 });

        modelBuilder.Entity<Port>().HasData(
            new Port { Id = 1, Name = "Apapa" },
            new Port { Id = 2, Name = "Onne" },
            new Port { Id = 3, Name = "Warri" });

        modelBuilder.Entity<Company>().HasData(
            new Company { Id = 1, FullName = "Atlantic Marine Services Ltd" },
            new Company { Id = 2, FullName = "Delta Offshore Logistics Ltd" });

        modelBuilder.Entity<VesselType>().HasData(
            new VesselType { Id = 1, Description = "Tug Boat" },
            new VesselType { Id = 2, Description = "Crew Boat" });

        // Seed rows carry explicit keys, so VesselTypeId 1 and 2 must match the vessel types
        // seeded above.
        modelBuilder.Entity<Vessel>().HasData(
            new Vessel { Id = 1, IMONumber = "9234567", MMSI = "657123456", ShipName = "MV Bonny Star", VesselTypeId = 1, OperatingStatus = "Active", YearOfBuild = 2012 },
            new Vessel { Id = 2, IMONumber = "9345678", MMSI = "657654321", ShipName = "MV Niger Swift", VesselTypeId = 2, OperatingStatus = "Active", YearOfBuild = 2016 });
    }
}
