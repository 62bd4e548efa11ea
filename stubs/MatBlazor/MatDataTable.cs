// Stand-in for MatBlazor (not served by any registry here): the data table.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MatBlazor;

public class MatDataTable : ComponentBase
{
    [Parameter] public RenderFragment ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "mdc-data-table");
        builder.OpenElement(2, "table");
        builder.AddAttribute(3, "class", "mdc-data-table__table");
        builder.AddContent(4, ChildContent);
        builder.CloseElement();
        builder.CloseElement();
    }
}

/// <summary>
/// A header of property names, then a row per item with a cell per public property of simple
/// type: text, number or date.
/// </summary>
public class MatDataTableContent<T> : ComponentBase
{
    private static readonly System.Reflection.PropertyInfo[] Columns = typeof(T).GetProperties()
        .Where(p => IsSimple(Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType))
        .ToArray();

    [Parameter] public IEnumerable<T> Items { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "thead");
        builder.OpenElement(1, "tr");
        foreach (var column in Columns)
        {
            builder.OpenElement(2, "th");
            builder.AddContent(3, column.Name);
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.OpenElement(4, "tbody");
        foreach (var item in Items ?? Enumerable.Empty<T>())
        {
            builder.OpenElement(5, "tr");
            builder.AddAttribute(6, "class", "mdc-data-table__row");
            foreach (var column in Columns)
            {
                builder.OpenElement(7, "td");
                builder.AddContent(8, column.GetValue(item)?.ToString());
                builder.CloseElement();
            }
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    private static bool IsSimple(Type type) =>
        type == typeof(string) || type == typeof(DateTime) || type == typeof(decimal) || (type.IsPrimitive && type != typeof(bool));
}
