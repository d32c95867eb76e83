/*
 * Record pairing a title with a mutable list of menu items.
 */
namespace Web.Models;

public sealed record MenuGroup(
    string Title,
    List<MenuItem> Items);
