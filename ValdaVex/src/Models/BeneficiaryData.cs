/*
 * Bundles the beneficiary list with a general and a bank field list, plus a guideline name and
 * phone.
 */
using System.Collections.Generic;

namespace ValdaVex.Models
{
    public class BeneficiaryData
    {
        public List<Beneficiary> beneficiaries { get; set; }
        public List<Field> fields { get; set; }
        public List<Field> bank_fields { get; set; }
        public BeneGuides beneficiary_guideline { get; set; }
    }
}
