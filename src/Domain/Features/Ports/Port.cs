/*
 * Entity for a port, holding a key and a name that defaults to empty.
 */
namespace Domain.Features.Ports;

public sealed class Port
{
    public int Id { get; set; }

    public string Name { get; set; } = string.Empty;
}
