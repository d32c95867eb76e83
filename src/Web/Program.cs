/*
 * Starts the web host. It registers interactive server components, the application services and
 * the UI state service, and creates the database if it is absent. It then maps static assets, the
 * root redirect and the component routes.
 */
using Application;
using Application.Data;
using Web.Components;
using Web.Middlewares;
using Web.Services;

var builder = WebApplication.CreateBuilder(args);

builder.Services.AddRazorComponents()
    .AddInteractiveServerComponents();
builder.Services.AddApplication(builder.Configuration.GetConnectionString("DefaultConnection")!);
builder.Services.AddScoped<IUIStateService, UIStateService>();
builder.Services.AddExceptionHandler<GlobalExceptionHandler>();
builder.Services.AddProblemDetails();

var app = builder.Build();

using (var scope = app.Services.CreateScope())
{
    // EnsureCreated builds the schema and the seed rows only when the database does not exist, and
    // it applies no migrations.
    scope.ServiceProvider.GetRequiredService<ApplicationDbContext>().Database.EnsureCreated();
}

app.UseExceptionHandler();
app.UseAntiforgery();

app.MapStaticAssets();
// The root path redirects to the transactions list.
app.MapGet("/", () => Results.Redirect("/transactions"));
app.MapRazorComponents<App>()
    .AddInteractiveServerRenderMode();

app.Run();
