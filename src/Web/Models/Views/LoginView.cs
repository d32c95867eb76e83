/*
 * Mutable form model for a username and password, both starting as empty strings.
 */
namespace Web.Models.Views;

public sealed class LoginView
{
    public string Username { get; set; } = string.Empty;

    public string Password { get; set; } = string.Empty;
}
