/*
 * Each time Items is set, the layout is rebuilt with one TimelineItem per TimelineData entry, and
 * the connector line is hidden above the first item and below the last. The location field marks
 * steps before the current one with 0, the current step with 1 plus its description as the
 * message, and later steps with 2.
 */
using ValdaVex.Models;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SYBEFENTimeline : StackLayout
    {
        private int location;

        private List<TimelineData> itemsList;
        public List<TimelineData> Items
        {
            get
            {
                return itemsList;
            }
            set
            {
                try
                {
                    if (value != null)
                    {
                        this.Children.Clear();

                        // Resetting location here makes each assignment start again from the
                        // "before current" state.
                        location = 0;
                        for (int i = 0; i < value.Count; i++)
                        {
                            TimelineItem item = new TimelineItem();

                            if (i == 0)
                                item.UpLineIsVisible = false;

                            if (i == value.Count - 1)
                                item.DownLineIsVisible = false;

                            // This branch finds the current step: the first entry whose next entry
                            // has a blank date, or else the last entry. For dates [d, d, "", ""],
                            // item 1 gets Location 1 and items 2 and 3 get 2. The count check
                            // comes first, so value[i + 1] is only read when a next entry exists.
                            if ((value.Count == i + 1 || string.IsNullOrWhiteSpace(value[i + 1].date)) && location == 0)
                            {
                                item.Location = 1;
                                location = 2;

                                item.Message = value[i].description;
                            }
                            else
                            {
                                item.Location = location;
                            }

                            item.Status = value[i].name.ToUpper();
                            this.Children.Add(item);
                        }
                    }

                    // A null value still replaces the list but leaves the existing children
                    // unchanged.
                    itemsList = value;
                }
                catch 
                {}
            }
        }

        public SYBEFENTimeline()
        {
            InitializeComponent();
        }
    }
}
