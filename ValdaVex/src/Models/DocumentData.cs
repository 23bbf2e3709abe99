/*
 * Document data as named image byte arrays plus a list of fields, each with MRZ and VisualZone
 * text-and-color pairs.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ValdaVex.Models
{
    public class DocumentData
    {
        /// <summary>
        /// Starts as an empty dictionary, unlike Fields, which stays null until assigned.
        /// </summary>
        public Dictionary<string, byte[]> Images { get; set; } = new Dictionary<string, byte[]>();

        public List<DataField> Fields { get; set; }
    }

    public class DataField
    {
        public string FieldType { get; set; }

        public DataKVP MRZ { get; set; }

        public DataKVP VisualZone { get; set; }

        public bool MRZVisual { get; set; }

        public bool? IsValid { get; set; }
    }

    public class DataKVP
    {
        public string Text { get; set; }

        public string Color { get; set; }
    }
}
