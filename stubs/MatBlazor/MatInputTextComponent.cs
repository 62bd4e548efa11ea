// Stand-in for MatBlazor (not served by any registry here): the labelled text input.
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MatBlazor;

/// <summary>
/// A label and an input; a committed change converts the text to T and raises ValueChanged.
/// </summary>
public class MatInputTextComponent<T> : ComponentBase
{
    [Parameter] public string Label { get; set; }
    [Parameter] public string Type { get; set; } = "text";
    [Parameter] public bool Required { get; set; }
    [Parameter] public bool Disabled { get; set; }
    [Parameter] public EventCallback<bool> DisabledChanged { get; set; }
    [Parameter] public string Style { get; set; }
    [Parameter] public T Value { get; set; }
    [Parameter] public EventCallback<T> ValueChanged { get; set; }
    [Parameter] public Expression<Func<T>> ValueExpression { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "label");
        builder.AddAttribute(1, "class", "mdc-text-field");
        builder.AddAttribute(2, "style", Style);
        builder.OpenElement(3, "span");
        builder.AddAttribute(4, "class", "mdc-floating-label");
        builder.AddContent(5, Label);
        builder.CloseElement();
        builder.OpenElement(6, "input");
        builder.AddAttribute(7, "class", "mdc-text-field__input");
        builder.AddAttribute(8, "type", Type);
        builder.AddAttribute(9, "required", Required);
        builder.AddAttribute(10, "disabled", Disabled);
        builder.AddAttribute(11, "value", BindConverter.FormatValue(Value));
        builder.AddAttribute(12, "onchange", EventCallback.Factory.CreateBinder<T>(this, OnValueChanged, Value));
        builder.CloseElement();
        builder.CloseElement();
    }

    private async Task OnValueChanged(T value)
    {
        Value = value;
        await ValueChanged.InvokeAsync(value);
    }
}
