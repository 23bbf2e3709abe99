/*
 * Shows DataItem records in a ListView grouped by their group value, filtered by the text in the
 * search field, and is used as a modal page. Setting Items copies the records and builds one
 * GroupModel per distinct group, and each search text change rebuilds the groups from the matching
 * records. Picking a row writes its id and name into the Entry and Label given to the constructor,
 * then pops the modal, while the back button only pops.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using ValdaVex.Controls;
using ValdaVex.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Controls {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GroupSelectionPage : ContentPage {
        /// <summary>
        /// Full copy of the records; every filter starts from it, so one search never narrows the
        /// next.
        /// </summary>
        List<DataItem> itemsList;

        public List<DataItem> Items {
            set {
                itemsList = new List<DataItem>();
                itemsList.AddRange(value);
                // Groups keep the order in which each group value first appears, so records in
                // groups A, B, A give A then B.
                var list = itemsList.Select(i => i.group).Distinct().ToList();
                var items = new ObservableCollection<GroupModel>();
                foreach (var name in list) {
                    var group = new GroupModel() { LongName = name };
                    foreach (var i in itemsList.Where(i => i.group == name).ToList()) {
                        group.Add(i);
                    }

                    items.Add(group);
                }

                this.list.ItemsSource = items;
            }
        }

        public GroupSelectionPage (Entry lbl, Label lblId) {
            InitializeComponent ();

            this.list.ItemSelected += async (s, e) => {
                try {
                    // Clearing SelectedItem below raises ItemSelected again with nothing selected,
                    // and this check ends that second pass.
                    if (list.SelectedItem != null || e.SelectedItem != null) {
                        IsEnabled = false;
                        var company = (DataItem)list.SelectedItem;
                       ((ListView)s).SelectedItem = null;
                        // Text only changes when a different id is picked, so choosing the current
                        // record again leaves both controls as they are.
                        if (!lblId.Text.Equals(company.id)) {
                            lblId.Text = company.id;
                            lbl.Text = "";
                            lbl.Text = company.name;
                           
                        }
                        if (Navigation.ModalStack.Count > 0) {
                            await Navigation.PopModalAsync();
                        }
                    }
                } catch (Exception ex) {
                    
                }
                IsEnabled = true;
            };

            btnBack.Clicked += async (s, e) => {
                try {
                    IsEnabled = false;
                    if (Navigation.ModalStack.Count > 0) {
                        await Navigation.PopModalAsync();
                    }
                } catch (Exception ex) {
                    
                }

                IsEnabled = true;
            };
        }

        protected override async void OnAppearing() {
            // Waits 300 ms on a worker task, then moves back to the main thread, because focusing
            // a control must happen there.
            await Task.Run(async () => {
                await Task.Delay(300);
                MainThread.BeginInvokeOnMainThread(() => {
                    txt.Focus();
                });
            });
        }

        public void InitializeData() {
            try {
                var keyword = txt.Text;
                // Case-insensitive substring match on name; an empty keyword matches every record.
                var list = itemsList.Where(i => i.name.ToLower().Contains(keyword.ToLower())).ToList();
                var ls = list.Select(i => i.group).Distinct().ToList();
                var items = new ObservableCollection<GroupModel>();
                foreach (var name in ls) {
                    var group = new GroupModel() { LongName = name };
                    foreach (var i in list.Where(i => i.group == name).ToList()) {
                        group.Add(i);
                    }

                    items.Add(group);
                }

                this.list.ItemsSource = items;
            } catch (Exception ex) {
            }
        }

        void Searchbar_TextChanged (System.Object sender, Xamarin.Forms.TextChangedEventArgs e) {
            InitializeData();
        }
    }
}
