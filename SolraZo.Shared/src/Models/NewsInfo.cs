/*
 * Data holder for a news item: id, timestamp, title, full content and a separate overview text.
 */
using System;

namespace SolraZo.Shared.Models
{
    public class NewsInfo
    {
        public int Id { get; set; }
        public DateTime Time { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }

        public string Overview { get; set; }
    }
}
