// Part of the stand-in admin hub server: one in-memory table of records keyed by their Id.
using System.Reflection;
using SolraZo.Shared;

namespace AdminHubServer;

/// <summary>
/// Records of one model, given ids in order of creation, searched the way SearchRequest asks.
/// </summary>
public class Table<T> where T : class
{
    private static readonly PropertyInfo IdProperty = typeof(T).GetProperty("Id")!;

    /// <summary>
    /// The record's own text and numbers, which a search keyword is looked for in.
    /// </summary>
    private static readonly PropertyInfo[] TextProperties = typeof(T).GetProperties()
        .Where(p => p.PropertyType == typeof(string) || p.PropertyType == typeof(int) || p.PropertyType == typeof(long))
        .ToArray();

    private int _lastId;

    public List<T> Items { get; } = new();

    public static int IdOf(T item) => (int)IdProperty.GetValue(item)!;

    public T? Find(int? id) => Items.FirstOrDefault(item => IdOf(item) == id);

    public T Add(T item)
    {
        IdProperty.SetValue(item, ++_lastId);
        Items.Add(item);
        return item;
    }

    /// <summary>
    /// Puts the record in the place of the stored one with its Id; false when there is none.
    /// </summary>
    public bool Replace(T item)
    {
        var index = Items.FindIndex(stored => IdOf(stored) == IdOf(item));
        if (index < 0) return false;
        Items[index] = item;
        return true;
    }

    /// <summary>
    /// Removes every record named, or none when any id is not stored.
    /// </summary>
    public bool Remove(IEnumerable<int> ids)
    {
        var found = ids.Select(id => Find(id)).ToList();
        if (found.Any(item => item is null)) return false;
        found.ForEach(item => Items.Remove(item!));
        return true;
    }

    /// <summary>
    /// Keeps the records whose text contains the keyword, orders them by Id, counts them, then
    /// skips Index and takes Count of them.
    /// </summary>
    public SearchResult<T> Search(SearchRequest request)
    {
        var query = Items.AsQueryable().Where(item => Matches(item, request.Keyword));
        query = request.OrderDesc ? query.OrderByDescending(item => IdOf(item)) : query.OrderBy(item => IdOf(item));
        var result = new SearchResult<T>
        {
            TotalResultCount = query.Count(),
            QueryableResult = query.Skip(request.Index ?? 0).Take(request.Count ?? int.MaxValue)
        };
        return result.QueryableToEnumerable();
    }

    private static bool Matches(T item, string? keyword) =>
        string.IsNullOrEmpty(keyword) ||
        TextProperties.Any(p => p.GetValue(item)?.ToString()?.Contains(keyword) == true);
}
