/*
 * Search result that can hold a deferred query; QueryableToEnumerable runs it once into Result and
 * clears it.
 */
using System.Linq;

namespace SolraZo.Shared;

public class SearchResult<T>
{
    public SearchResult<T> QueryableToEnumerable()
    {
        if (QueryableResult is null)
            return this;

        Result = QueryableResult.ToList();
        QueryableResult = null;

        return this;
    }

    public IQueryable<T> QueryableResult { get; set; }

    public IEnumerable<T> Result { get; set; } = Enumerable.Empty<T>();

    public int TotalResultCount { get; set; }
}
