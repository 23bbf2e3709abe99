/*
 * Declares the page's callback shape for reporting a chosen beneficiary and bank.
 */
using ValdaVex.Controls;
using ValdaVex.Models;
using Plugin.Multilingual;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
    public partial class ReceiverInformation : ContentPage
    {
        /// <summary>
        /// Handlers receive each choice twice, as an id string and as a data object.
        /// </summary>
        public delegate void OnSelectionChangedDelegate(string beneId, string bankId, BeneficiaryData beneData, BankData bankData);
    }
}
