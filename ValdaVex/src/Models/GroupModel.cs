/*
 * Observable collection of DataItem entries that also carries a LongName string.
 */
using System.Collections.ObjectModel;

namespace ValdaVex.Models
{
    public class GroupModel : ObservableCollection<DataItem>
    {
        public string LongName { get; set; }
    }
}
