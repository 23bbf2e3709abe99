/*
 * Shows a repeat transfer built from earlier transaction data, where the caller must set
 * SendPacket and ReusePacket before the page appears. OnAppearing fills the payout labels each
 * time the page appears, but loads amounts, currencies, reasons and pay-in methods only on the
 * first appearance. Edits to either amount record which side was typed in calcMode and call
 * GetRate, which stores its result in rate. The continue button copies that rate into SendPacket
 * and pushes ReceiverInformation with both packets. The coupon and credit controls share one apply
 * button whose caption switches between applying and clearing a discount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValdaVex.Controls;
using ValdaVex.Helpers;
using ValdaVex.Models;
using Microsoft.AppCenter.Analytics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReuseTrxPage : ContentPage
	{
		/// <summary>
		/// Set at the start of InitializeData, so returning from a pushed page does not reload or
		/// overwrite what the user changed.
		/// </summary>
		private bool IsInitialized;
		private int HandlerAlreadyRunning;
		public bool TransactionCreated { get; set; }

		public SendDataPacket SendPacket { get; set; }
		public ReuseInfo ReusePacket { get; set; }
		public WalletBalance BalanceData { get; private set; }

		private Response response;
		private RateResponse rate;
		/// <summary>
		/// 'S' means the send amount was last edited and 'R' the receive amount; it is restored
		/// from and written back to SendPacket.CalculationMode.
		/// </summary>
		private char calcMode = 'S';

		public ReuseTrxPage()
		{
			InitializeComponent();
			#region Events

			txtSendAmount.OnTextChanged += (s, e) =>
			{
				scroll.IsEnabled = false;
				calcMode = 'S';
				GetRate();
			};

			txtRecAmount.OnTextChanged += (s, e) =>
			{
				scroll.IsEnabled = false;
				calcMode = 'R';
				GetRate();
			};

			btnCancel.Clicked += (s, e) =>
			{
				message.IsVisible = false;
			};

			btnApply.Clicked += (s, e) =>
			{
				ApplyDiscount();
			};

			txtPayinMethod.OnSelectionChanged = (s, e) =>
			{
				// Keeps SendPacket's id in step with the visible choice, so the next page gets the
				// picked method.
				SendPacket.PayinMethodId = txtPayinMethod.SelectedValue;
				lblPaymentMethod.Text = txtPayinMethod.Text;
			};

			txtPayinMethod.OnClicked = async (sender, e) =>
			{
				try
				{
					// The list is fetched again on every tap, filtered by payout method and
					// coupon; a null result keeps the old list.
					var response = await Utils.GetPayinMethods(SendPacket.RecMethod, SendPacket.CouponCode);
					if (response != null)
					{
						lblPaymentMethod.BindingContext = true;
						txtPayinMethod.ItemsList = response.Select(m => new DataItem
						{
							id = m.id,
							name = m.payment_method
						}).ToList();
						txtPayinMethod.Text = ReusePacket.PayinMethod;
					}
				}
				catch { }
				// Runs after the swallowed catch too, so the busy flag set above is cleared even
				// when loading fails.
				lblPaymentMethod.BindingContext = false;
			};

			txtReasons.OnClicked = async (sender, e) =>
            {
                try
                {
                    txtReasons.IsBusy = true;
                    txtReasons.ItemsList = await Utils.GetReasonsList();
                    txtReasons.Text = SendPacket.Reason;
                }
                catch { }
                txtReasons.IsBusy = false;
            };

            txtSOI.OnClicked = async (sender, e) =>
            {
                txtSOI.ItemsList = await Utils.GetSOIList(SendPacket.PayerId);
            };

            btnBene.Clicked += async (s, e) =>
            {
                try
                {
                    loader.IsVisible = true;
                    scroll.IsEnabled = false;
                    // Without a rate the packet keeps the amounts it arrived with, so the next
                    // page sees the old figures.
                    if (rate != null)
                    {
                        SendPacket.SendAmount = rate.src_amount;
                        SendPacket.RecAmount = rate.dest_amount;
                        SendPacket.ExchangeRate = rate.exchange_rate;
                        SendPacket.TransferFee = rate.transfer_fee;
                        SendPacket.GatewayFee = rate.payment_gateway_fee;
                        SendPacket.TotalDue = rate.total_due;
                        SendPacket.CalculationMode = calcMode;
                        SendPacket.PromotionID = rate.promotion_id;
                    }
                    await Navigation.PushAsync(new ReceiverInformation() { SendPacket = SendPacket, ReusePacket = ReusePacket });
                }
                catch { }
                scroll.IsEnabled = true;
                loader.IsVisible = false;
            };

            btnPaymentMethod.Clicked += (s, e) =>
            {
                txtPayinMethod.ShowPopup();
            };
            #endregion
        }

        protected override void OnAppearing()
		{
			base.OnAppearing();
			Analytics.TrackEvent("Reuse Transaction Page Appeared");
			lblBeneName.Text = ReusePacket.BeneName;
			lblPayoutMethod.Text = SendPacket.RecMethod;
			// The payout method is matched case-insensitively; a value other than cash, bank or
			// wallet leaves the optional labels as they are.
			if (SendPacket.RecMethod.ToLower() == "cash")
			{
				lblPayoutLocation.IsVisible = true;
				lblPayoutLocation.Text = SendPacket.StationAddress;
			}
			else if (SendPacket.RecMethod.ToLower() == "bank")
			{
				lblBankName.IsVisible = true;
				lblBankName.Text = ReusePacket.BankName;
				lblAccountNo.Text = ReusePacket.AccountNumber;
			}
			else if (SendPacket.RecMethod.ToLower() == "wallet")
			{
				lblBankName.IsVisible = true;
				// Wallet payouts reuse the bank rows and only change their captions to MNO and
				// wallet number.
				lblBankCaption.Text = AppResources.mno;
				lblBankName.Text = ReusePacket.WalletMNO;
				lblAccCaption.Text = AppResources.walletNo;
				lblAccountNo.Text = ReusePacket.WalletNumber;
			}
			if (!IsInitialized)
			{
				InitializeData();
			}
		}

		private async void InitializeData()
		{
			try
			{
				IsInitialized = true;
				await Utils.GetLocation();
				// For AU users the agreement section is shown and Next starts disabled; other
				// users get no agreement and Next enabled.
				agreeStack.IsVisible = Utils.User.iso2_code == "AU";
				btnNext.IsEnabled = Utils.User.iso2_code != "AU";
				lblPaymentMethod.Text = ReusePacket.PayinMethod;
				
				txtSendAmount.Text = SendPacket.SendAmount;
				txtRecAmount.Text = SendPacket.RecAmount;
				
				lblTotalDueCcy.Text = lblSendCcy.Text = txtSendAmount.Currency = Utils.User?.currency;
				lblRecCcy.Text = txtRecAmount.Currency = SendPacket.RecCurrency;
				lblCountry.Text = SendPacket.RecCountry;
				// Set after both amounts are filled, so the saved mode replaces any mode the
				// text-change handlers set meanwhile.
				calcMode = SendPacket.CalculationMode;
				GetRate();
				txtReasons.IsBusy = true;
				txtReasons.ItemsList = await Utils.GetReasonsList();
				txtReasons.Text = SendPacket.Reason;
				txtReasons.IsBusy = false;
				var response = await Utils.GetPayinMethods(SendPacket.RecMethod, SendPacket.CouponCode);
				if (response != null)
				{
					txtPayinMethod.ItemsList = response.Select(m => new DataItem
					{
						id = m.id,
						name = m.payment_method
					}).ToList();
					// Shows the name whose id matches the saved method id, or an empty string when
					// none matches.
					txtPayinMethod.Text = response
								.Where(p => p.id == SendPacket.PayinMethodId)
								.Select(p => p.payment_method)
								.FirstOrDefault() ?? "";
				}
			}
			catch
			{ }
		}

		private void ApplyDiscount()
		{
			// The button caption serves as state: when it reads apply, the visible coupon or
			// credit field must not be blank, otherwise the tap clears the discount.
			if (btnApply.Text.Equals(AppResources.apply))
			{
				if (txtCoupen.IsVisible && string.IsNullOrWhiteSpace(txtCoupen.Text))
				{
					DisplayAlert(AppResources.error, AppResources.coupenReq, AppResources.ok);
					return;
				}
				else if (txtCredit.IsVisible && string.IsNullOrWhiteSpace(txtCredit.Text))
				{
					DisplayAlert(AppResources.error, AppResources.creditReq, AppResources.ok);
					return;
				}
			}
			scroll.IsEnabled = false;
			// Only one saved amount is restored, and the send amount is checked first; clearing
			// OldAmount stops a second restore.
			if (!string.IsNullOrWhiteSpace(txtSendAmount.OldAmount))
			{
				txtSendAmount.Text = txtSendAmount.OldAmount;
				txtSendAmount.OldAmount = "";
			}
			else if (!string.IsNullOrWhiteSpace(txtRecAmount.OldAmount))
			{
				txtRecAmount.Text = txtRecAmount.OldAmount;
				txtRecAmount.OldAmount = "";
			}
			// In the clearing state the fields are emptied and re-enabled and the button goes back
			// to the green apply caption.
			if (!btnApply.Text.Equals(AppResources.apply))
			{
				txtCoupen.Text = txtCredit.Text = "";
				btnApply.Text = AppResources.apply;
				btnApply.BackgroundColor = (Color)Application.Current.Resources["sybefenGreen"];
				txtCoupen.Enabled = txtCredit.Enabled = true;
				stackDiscoutButtons.IsVisible = true;
			}
			GetRate();
		}

		private void HaveCoupon_Tapped(object sender, EventArgs e)
		{
			// Choosing a coupon drops any credit text, so only one kind of discount is entered at
			// a time.
			txtCredit.Text = "";
			lblCredit.IsVisible = txtCoupen.IsVisible = true;
			lblCoupon.IsVisible = txtCredit.IsVisible = false;
			discountStack.IsVisible = true;
		}

		private async void UseCredit_Tapped(object sender, EventArgs e)
		{
			try
			{
				scroll.IsEnabled = false;
				// The balance is fetched once and kept in BalanceData, so later taps reuse it
				// without a new request.
				if (BalanceData == null)
				{
					BalanceData = await Utils.GetWalletBalance();
				}
				if (BalanceData != null)
				{
					// A positive balance opens credit entry with the balance as total; zero or
					// less shows the server's description, with an invite option when
					// wallet_promotion is true.
					if (BalanceData.total_balance > 0)
					{
						txtCredit.Total = BalanceData.total_balance.ToString();
						txtCoupen.Text = "";
						lblCoupon.IsVisible = txtCredit.IsVisible = true;
						lblCredit.IsVisible = txtCoupen.IsVisible = false;
						discountStack.IsVisible = true;
					}
					else
					{
						if (BalanceData.wallet_promotion == true)
						{
							if (await DisplayAlert(AppResources.error, BalanceData.description, AppResources.inviteFriend, AppResources.cancel))
							{
								await Navigation.PushAsync(new InviteaFriend());
							}
						}
						else
						{
							await DisplayAlert(AppResources.error, BalanceData.description, AppResources.ok);
						}
					}
				}
				else
				{
					// A failed balance fetch is shown as a toast on Android and as an alert on
					// other platforms.
					if (Device.RuntimePlatform == "Android")
					{
						Toast.LongMessage(AppResources.msgSomethingWrong);
					}
					else
					{
						await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
					}
				}
			}
			catch { }
			// Placed after the catch so scrolling comes back even when a call above throws.
			scroll.IsEnabled = true;
		}
	}
}
