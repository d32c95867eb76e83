namespace Web.Models;

public enum ComponentState: int
{
    Loading,
    Content,
    Error
}
