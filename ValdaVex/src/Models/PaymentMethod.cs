/*
 * A payment method with its default and specific guidance, plus notices that each have a title and
 * lines of description.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ValdaVex.Models
{
    public class Guides
    {
        /// <summary>
        /// Maps the JSON key "default", a C# keyword, onto defaultVal.
        /// </summary>
        [JsonProperty("default")]
        public string defaultVal { get; set; }
        public string specific { get; set; }
    }
    public class Notify
    {
        public string title { get; set; }
        public List<string> description { get; set; }
    }
    public class PaymentMethod
    {
        public string id { get; set; }
        public string payment_method { get; set; }
        public string suggestion { get; set; }
        public Guides guideline { get; set; }
        public List<Notify> notification { get; set; }
    }
}
