/*
 * Entity for a company, holding a key and a full name that defaults to empty.
 */
namespace Domain.Features.Companies;

public sealed class Company
{
    public int Id { get; set; }

    public string FullName { get; set; } = string.Empty;
}
