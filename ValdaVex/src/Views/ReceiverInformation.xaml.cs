/*
 * Holds the state of a Xamarin.Forms page, compiled from XAML, that gathers receiver details:
 * flags, lists of banks, branches and data items, and packets for sending and reuse. The only
 * logic here is IsFinal, which has no backing field and instead maps onto the visibility of the
 * txtData element.
 */
using System.Collections.Generic;
using ValdaVex.Controls;
using ValdaVex.Helpers;
using ValdaVex.Interfaces;
using ValdaVex.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Plugin.Media;
using PhoneNumbers;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReceiverInformation : ContentPage
    {
        bool birthCityInitialized = false;
        bool autoFill = false;
        bool ServiceError = false;
        public OnSelectionChangedDelegate OnSelectionChanged { set; get; }
        public bool Initialized { set; get; } = false;
        private List<PayerBank> banksList = null;
        public SendDataPacket SendPacket;
        public BeneficiaryData beneData { set; get; }
        private List<DataItem> mnoList;
        private Beneficiary bene;
        private bool cityInitialized = false;
        public ReuseInfo ReusePacket;
        public bool IsBankUnAssigned { get; set; } = false;
        private List<Branch> branches = null;
        bool bankAdded;
        bool beneAdded;
        public Bank bank { set; get; }
        public BankData bankTempData { set; get; }
        private LogWarning logRequest = null;
        public bool isBanktext { set; get; } = false;

        /// <summary>
        /// Setting true hides txtData and setting false shows it. Reading returns the inverse of
        /// its current visibility, so any other code that changes txtData.IsVisible also changes
        /// what IsFinal reports.
        /// </summary>
        public bool IsFinal
        {
            set
            {
                txtData.IsVisible = !value;
            }

            get => !txtData.IsVisible;
        }

        public bool isVerified { set; get; } = false;
        private bool addLog = false;
    }
}
