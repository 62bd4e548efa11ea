/*
 * Paging and ordering options for a search, ascending by Id by default.
 */
using System;

namespace SolraZo.Shared;

public class SearchRequest
{
    public string? Keyword { get; set; }
    public int? Index { get; set; }
    public int? Count { get; set; }
    public bool OrderDesc { get; set; } = false;
    public OrderPattern OrderPattern { get; set; } = OrderPattern.Id;
}
