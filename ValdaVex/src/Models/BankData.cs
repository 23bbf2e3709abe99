/*
 * Groups the beneficiary bank list with a list of fields.
 */
using System.Collections.Generic;

namespace ValdaVex.Models
{
    public class BankData
    {
        public List<Bank> beneficiary_banks { get; set; }
        public List<Field> fields { get; set; }
    }
}
