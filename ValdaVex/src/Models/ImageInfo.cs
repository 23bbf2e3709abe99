/*
 * Pairs an image string and text with an upload_mapping list of strings, with no logic.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using SkiaSharp;

namespace ValdaVex.Models
{
    public class ImageInfo
    {
        public string image { get; set; }
        public string text { get; set; }

        public List<string> upload_mapping { get; set; }
    }
}
