/*
 * Pairs a branch name with its branch code.
 */
namespace ValdaVex.Models
{
    public class Branch
    {
        public string branch_name { get; set; }
        public string branch_code { get; set; }
    }
}
