using System.Collections.Generic;

namespace ValdaVex.Models
{
    /// <summary>
    /// A document type the user can upload, with its guide image and field rules.
    /// </summary>
    public class IdType
    {
        public string id { get; set; }
        public string name { get; set; }
        public string group { get; set; }
        public string mask_group { get; set; }
        public ImageInfo message { get; set; }
        public List<Field> validation { get; set; }
        public bool scan_only { get; set; }
    }

    /// <summary>
    /// Document types of one kind; primary tells which kind the list is.
    /// </summary>
    public class TypesData
    {
        public bool primary { get; set; }
        public List<IdType> types { get; set; }
        public List<string> document_message { get; set; }
    }
}
