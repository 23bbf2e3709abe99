/*
 * Common reply envelope: a message and codes, data kept as raw JSON text for later typed parsing,
 * and errors as message lists under string keys.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace ValdaVex.Models
{
    public class Response
    {
        public string message { get; set; }
        public int status_code { get; set; }
        public int code { get; set; }
        public JRaw data { get; set; }
        public Dictionary<string, List<string>> errors { get; set; }

    }
}
