/*
 * Document record that adds display properties switching on is_poi: when true they show the
 * document number and issuance date, otherwise the group and created_at with the lastUpdated
 * label. DocumentImage picks an icon file name from the extension or falls back to the
 * document_image value from the base type. The computed properties are marked JsonIgnore, so
 * serializing the object writes only stored fields.
 */
using Newtonsoft.Json;

namespace ValdaVex.Models
{
    public class IdDocument : UploadDocResponse
    {
        public string document_no { get; set; }
        public string document_type { get; set; }
        public string document_type_name { get; set; }
        public string document_issuance_date { get; set; }
        public string document_expiry_date { get; set; }
        public string document_issuance_country { get; set; }
        public string document_issuance_authority { get; set; }
        public string document_extension { get; set; }
        public string document_is_primary { get; set; }
        public string created_at { get; set; }

        public bool? is_poi { get; set; }

        [JsonIgnore]
        public string DocumentNo
        {
            get
            {
                // GetValueOrDefault makes a null is_poi behave like false.
                if (is_poi.GetValueOrDefault())
                    return document_no;
                return group;
            }
        }


        [JsonIgnore]
        public string DateLabel
        {
            get
            {

                if (is_poi.GetValueOrDefault())
                    return AppResources.issueDateCapital;
                return AppResources.lastUpdated;
            }
        }

        [JsonIgnore]
        public string DateText
        {
            get
            {

                if (is_poi.GetValueOrDefault())
                    return document_issuance_date;
                return created_at;
            }
        }

        public int? document_id { get; set; }
        public string group { get; set; }

        [JsonIgnore]
        public string DocumentImage
        {
            get
            {
                // The getter writes the empty string back into the field, so reading it changes
                // stored state.
                if (document_extension == null)
                    document_extension = "";
                var wordFormat = new System.Collections.Generic.List<string>();
                wordFormat.Add("doc");
                wordFormat.Add("docx");
                var excelFormat = new System.Collections.Generic.List<string>();
                excelFormat.Add("xlsx");
                excelFormat.Add("xls");
                excelFormat.Add("xlsm");
                // Matching is exact and case-sensitive: "docx" gives "docImg.png", but "PDF"
                // misses every list and falls through to document_image, or to "failedImg.png"
                // when that is blank.
                if (wordFormat.Contains(document_extension))
                    return "docImg.png";
                if (document_extension.Equals("pdf"))
                    return "pdfImg.png";
                if (excelFormat.Contains(document_extension))
                    return "xlsImg.png";
                if (string.IsNullOrWhiteSpace(document_image))
                    return "failedImg.png";
                return document_image;
            }
        }
    }
}
