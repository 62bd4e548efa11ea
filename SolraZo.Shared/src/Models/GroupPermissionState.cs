namespace SolraZo.Shared.Models;

/// <summary>
/// State of one group permission. Default comes first, so a permission a group leaves unset
/// defers to the server default.
/// </summary>
public enum GroupPermissionState
{
    Default,
    Allow,
    Reject
}
