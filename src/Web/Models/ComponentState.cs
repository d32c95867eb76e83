/*
 * Three display states a component can be in: loading, content or error.
 */
namespace Web.Models;

public enum ComponentState
{
    Loading,
    Content,
    Error
}
