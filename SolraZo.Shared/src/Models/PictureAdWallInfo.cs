/*
 * Data holder for one picture wall entry: id, time, title, image URL and an optional link URL.
 */
using System;

namespace SolraZo.Shared.Models
{
    public class PictureAdWallInfo
    {
        public int Id { get; set; }
        public DateTime Time { get; set; }
        public string Title { get; set; }
        public string ImageUrl { get; set; }
        public string? Url { get; set; }

    }
}
