// Stand-in for MatBlazor (not served by any registry here): the tree view.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MatBlazor;

public delegate IEnumerable<T> GetChildNodesDelegate<T>(T node);

/// <summary>
/// Every node drawn through NodeTemplate with its children under it; a click selects a node.
/// </summary>
public class MatTreeView<T> : ComponentBase
{
    [Parameter] public IEnumerable<T> RootNodes { get; set; }
    [Parameter] public GetChildNodesDelegate<T> GetChildNodesCallback { get; set; }
    [Parameter] public RenderFragment<T> NodeTemplate { get; set; }
    [Parameter] public T SelectedNode { get; set; }
    [Parameter] public EventCallback<T> SelectedNodeChanged { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder) => BuildNodes(builder, RootNodes);

    private void BuildNodes(RenderTreeBuilder builder, IEnumerable<T> nodes)
    {
        if (nodes is null) return;
        builder.OpenElement(0, "ul");
        builder.AddAttribute(1, "class", "mdc-tree");
        foreach (var node in nodes)
        {
            builder.OpenElement(2, "li");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "mdc-tree__node" + (Equals(node, SelectedNode) ? " selected" : ""));
            builder.AddAttribute(5, "onclick", EventCallback.Factory.Create(this, () => Select(node)));
            builder.AddContent(6, NodeTemplate, node);
            builder.CloseElement();
            // This stub draws every level of children at once, with no expanded or collapsed
            // state, unlike MatBlazor's tree view, whose nodes open and close.
            builder.AddContent(7, (RenderFragment)(children => BuildNodes(children, GetChildNodesCallback?.Invoke(node))));
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    private async Task Select(T node)
    {
        SelectedNode = node;
        await SelectedNodeChanged.InvokeAsync(node);
    }
}
