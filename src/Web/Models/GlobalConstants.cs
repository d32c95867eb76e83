/*
 * Key strings under which UIStateService stores the current user and breadcrumb.
 */
namespace Web.Models;

public static class GlobalConstants
{
    public static readonly string CurrentUser = "CurrentUser";

    public static readonly string Breadcrumb = "Breadcrumb";
}
