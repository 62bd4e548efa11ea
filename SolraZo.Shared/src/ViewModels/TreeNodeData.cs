/*
 * Recursive tree node records, with or without a typed value.
 */
namespace SolraZo.Shared.ViewModels;

public record TreeNodeData<T>(string Name, T Value, IList<TreeNodeData<T>> Nodes = null);

public record TreeNodeData(string Name, IList<TreeNodeData> Nodes = null);
