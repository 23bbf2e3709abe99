/*
 * Nested result of a document check: a container list of results, each with a result type and a
 * counted list of verified fields. Each field map pairs an integer field type with two text
 * values, Field_MRZ and Field_Visual, and an integer Matrix.
 */
using System.Collections.Generic;

namespace ValdaVex.Models
{
    public class PFieldMap
    {
        public int FieldType { get; set; }
        public string Field_MRZ { get; set; }
        public string Field_Visual { get; set; }
        public List<int> Matrix { get; set; }
    }
    public class ListVerifiedFields
    {
        public int Count { get; set; }
        public List<PFieldMap> pFieldMaps { get; set; }
    }
    public class RegulaResult
    {
        public ListVerifiedFields ListVerifiedFields { get; set; }
        public string result_type { get; set; }
    }

    public class ContainerList
    {
        public List<RegulaResult> List { get; set; }
    }

    public class RegulaResultContainer
    {
        public ContainerList ContainerList { get; set; }
    }
}
