/*
 * A selectable list item whose image path starts as the unchecked icon. Setting Image raises a
 * change notification, so bound views swap the icon.
 */
using System.ComponentModel;

namespace ValdaVex.Models
{
    public class MultipleSelection:INotifyPropertyChanged
    {
        public string Image { get { return ImgSrc; } set { ImgSrc = value; OnPopertyChanged("Image"); } }
        public string Name { get; set; }
        string ImgSrc = "unCheck.svg";

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPopertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
