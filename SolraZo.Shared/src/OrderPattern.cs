namespace SolraZo.Shared;

/// <summary>
/// The field a search is ordered by; SearchRequest.OrderDesc gives the direction.
/// </summary>
public enum OrderPattern
{
    Id
}
