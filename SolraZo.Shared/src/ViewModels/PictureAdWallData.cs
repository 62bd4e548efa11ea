/*
 * One picture advertisement: image, link target and title.
 */
namespace SolraZo.Shared.ViewModels;

public record PictureAdWallData(string ImageUrl, string Url, string Title);
