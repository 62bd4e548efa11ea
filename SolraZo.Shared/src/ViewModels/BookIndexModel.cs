/*
 * Wraps the book list shown by the book index view.
 */
namespace SolraZo.Shared.ViewModels;

public record BookIndexModel(IEnumerable<BookInfo> BookInfos);
