/*
 * A page of payments with paging data and the date of the third-last transaction. The page total
 * is a string, while last_page is an int.
 */
using System.Collections.Generic;

namespace ValdaVex.Models
{
    public class TransactionData
    {
        public List<Payment> payments { get; set; }
        public Pagination pagination { get; set; }
        public string third_last_trans_date { get; set; }
    }

    public class Pagination
    {
        public string total { get; set; }
        public int last_page { get; set; }
    }
}
