/*
 * Record holding an endpoint, display text and icon for a menu entry.
 */
namespace Web.Models;

public sealed record MenuItem(
    string Endpoint,
    string Text,
    string Icon);
