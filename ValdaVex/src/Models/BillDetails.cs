/*
 * Holds a bill's payee name, amounts kept as strings, due date and beneficiary id.
 */
using System;

namespace ValdaVex.Models
{
    public class BillDetails
    {
        public string BeneficaryName { get; set; }
        public string Amount { get; set; }
        public DateTime DueDate { get; set; }
        public string AmountAfterDueDate { get; set; }
        public string beneficiary_id { get; set; }
    }
}
