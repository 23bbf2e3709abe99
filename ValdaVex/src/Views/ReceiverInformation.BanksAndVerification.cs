/*
 * Loads a beneficiary's saved banks into a picker, checks bank and wallet accounts against the
 * payer's validation endpoint, fetches mobile network operators, and sets up bank entry fields
 * from server-defined field rules. GetBanks takes its data either from a one-shot cache
 * (bankTempData) or from a POST. It then writes bankData and the txtBeneBank picker, and clears
 * autoFill. The two Verify methods share isVerified, addLog, logRequest, bene and the name fields.
 * Once a check succeeds, isVerified skips later checks, and a false result tells the caller to
 * stop. SetBankFields depends on beneData.bank_fields already being loaded.
 */
using ValdaVex.Client;
using ValdaVex.Controls;
using ValdaVex.Helpers;
using ValdaVex.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
	public partial class ReceiverInformation : ContentPage
	{
		/// <summary>
		/// GetBanks returns true on every path, including no connection, server errors and
		/// exceptions, so callers cannot use the result to detect failure.
		/// </summary>
		public async Task<Boolean> GetBanks()
		{
			try
			{
				// This is the cached path. The data is moved into bankData and bankTempData is set
				// to null, so the cache is used once and the next call goes to the server.
				if (bankTempData != null)
				{
					stackClrBank.IsVisible = false;
					txtBeneBank.IsVisible = stackOrAddBank.IsVisible = true;

					bankData = bankTempData;
					bankTempData = null;

					// hide add new bank option, if PAYER is not selected or if this bank selection is not regulared / forced one
					txtBeneBank.AddOnly = string.IsNullOrWhiteSpace(SendPacket.BankId);

					if (bankData.beneficiary_banks != null && bankData.beneficiary_banks.Count > 0)
					{
						txtBeneBank.ItemsList = bankData.beneficiary_banks.Select(b => new DataItem()
						{
							name = b.BankWithAccount,
							id = b.beneficiary_bank_id,
						}).ToList();

						// Because BankId must already be non-blank, the last clause reduces to
						// Count != 1. With autoFill on, BankId "B7" and two banks, B7 is selected
						// if listed. If it is not listed, FirstOrDefault gives null and that null
						// is assigned. With exactly one bank, no selection is made here.
						if (autoFill && !string.IsNullOrWhiteSpace(SendPacket.BankId) && (bankData.beneficiary_banks.Count != 1 || string.IsNullOrWhiteSpace(SendPacket.BankId)))
						{
							var BeneBankId = bankData.beneficiary_banks.Where(b => b.beneficiary_bank_id == SendPacket.BankId).Select(b => b.beneficiary_bank_id).FirstOrDefault();
							txtBeneBank.SelectedValue = BeneBankId;
						}
					}
					else
					{
						// An empty list replaces null, so later reads of beneficiary_banks get a
						// list. The picker and the add-bank option are hidden.
						bankData.beneficiary_banks = new List<Bank>();
						txtBeneBank.IsVisible = stackOrAddBank.IsVisible = false;
					}

					// autoFill is cleared, so auto-selection happens only on the first load after
					// it is set. AddOnly is reset whatever value it was given above.
					autoFill = false;
					txtBeneBank.AddOnly = false;
				}
				else if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
				{
					// This is the network path. It runs only when there is no cached data and the
					// device reports internet access.
					var restClient = new RestClient();

					var bankRequest = new
					{
						beneficiary_id = bene.beneficiary_id,
						payer_id = SendPacket.PayerId
					};

					var responseStr = await restClient.PostAsync("beneficiary/banks", bankRequest);

					var response = JsonConvert.DeserializeObject<Response>(responseStr);

					// Code 1000 is treated as success. If data is null, the method returns at
					// once, leaving autoFill, bankData and the picker unchanged.
					if (response.code == 1000)
					{
						if (response.data == null) return true;

						bankData = JsonConvert.DeserializeObject<BankData>(response.data.ToString());

						if (bankData.beneficiary_banks != null && bankData.beneficiary_banks.Count > 0)
						{
							txtBeneBank.ItemsList = bankData.beneficiary_banks.Select(b => new DataItem()
							{
								name = b.BankWithAccount,
								id = b.beneficiary_bank_id,
							}).ToList();

							// The same auto-selection rule as the cached path, applied to freshly
							// fetched banks.
							if (autoFill && !string.IsNullOrWhiteSpace(SendPacket.BankId) && bankData.beneficiary_banks.Count != 1)
							{
								var BeneBankId = bankData.beneficiary_banks.Where(b => b.beneficiary_bank_id == SendPacket.BankId).Select(b => b.beneficiary_bank_id).FirstOrDefault();
								txtBeneBank.SelectedValue = BeneBankId;
							}
						}
						else
						{
							bankData.beneficiary_banks = new List<Bank>();
							txtBeneBank.IsVisible = stackOrAddBank.IsVisible = false;
						}

						autoFill = false;
					}
					else
					{
						// When field errors are present, the first message of the first entry
						// replaces the general message. For example, errors
						// {"payer_id":["required"]} shows "required".
						if (response.errors != null && response.errors.Count() > 0)
						{
							response.message = response.errors.Values.First()[0];
						}

						await DisplayAlert(AppResources.error, response.message, AppResources.ok);
					}
				}
				else
				{
					// Without internet, Android shows a toast and other platforms show an alert.
					// Nothing else changes.
					if (Device.RuntimePlatform == "Android")
					{
						Helpers.Toast.LongMessage(AppResources.msgNoInternet);
					}
					else
					{
						await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
					}
				}
			}
			catch (Exception)
			{
				// AddOnly is reset so the picker is not left in the state set at the start of the
				// cached path when an exception occurs.
				txtBeneBank.AddOnly = false;
				if (Device.RuntimePlatform == "Android")
				{
					Helpers.Toast.LongMessage(AppResources.msgSomethingWrong);
				}
				else
				{
					await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
				}
			}

			return true;
		}

		// ONLY For Validateded PAYER's
		private async Task<Boolean> VerifyBankAccount()
		{
			// A true result means the caller may proceed. False means stop, for example when the
			// user chose to edit names, declined a warning, the server failed, the device is
			// offline or an exception occurred. When validation is not required or isVerified is
			// already set, it returns true without a request.
			try
			{
				if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
				{
					// Validate only if validation required by PAYERs
					if (SendPacket.IsValidate && !isVerified)
					{
						var restClient = new RestClient();

						// Spaces are stripped from the account number. The name is first plus
						// middle, trimmed, then last. For example "Ana", "", "Diaz" gives "Ana
						// Diaz" rather than a double space.
						var bankRequest = new
						{
							payer_id = SendPacket.PayerId,
							bank_name = txtBank.Text,
							account_number = txtAcc.Text.Replace(" ", ""),
							beneficiary_name = (txtFirstName.Text + " " + txtMiddleName.Text).Trim() + " " + txtLastName.Text,
						};

						var responseStr = await restClient.PostAsync(SendPacket.ValidationURL, bankRequest);

						var response = JsonConvert.DeserializeObject<Response>(responseStr);
						if (response.code == 1000)
						{
							var accountData = JsonConvert.DeserializeObject<AccountValidation>(response.data.ToString());

							// ServiceError is stored from the response before any branch, so it is
							// set even when the user later cancels.
							ServiceError = accountData.service_error;

							if (accountData.is_verified)
							{
								// This is PICKUP Request and Bene name fields are not visible
								if (namesGrid.IsVisible == false)
								{
									// The title is split at its last space into last name and the
									// rest, and last name is "NA" when there is no space. If the
									// middle field is visible and the rest still has a space, it
									// is split again. "Maria Luisa Gomez" gives Maria / Luisa /
									// Gomez, and "A B C D" gives "A B" / C / D.
									txtFirstName.Text = accountData.account_title;
									txtLastName.Text = "NA";

									if (accountData.account_title.Trim().Contains(" "))
									{
										int sInd = accountData.account_title.LastIndexOf(' ');
										txtLastName.Text = accountData.account_title.Substring(sInd + 1);

										// Middle name field available and there's at least one space still left in account title (assumes name may have 2 spaces and 3 parts)
										if (txtMiddleName.IsVisible && accountData.account_title.Substring(0, sInd).Trim().Contains(" "))
										{
											var name = (accountData.account_title.Substring(0, sInd));
											sInd = name.LastIndexOf(' ');
											txtFirstName.Text = name.Substring(0, sInd);
											txtMiddleName.Text = name.Substring(sInd + 1);
										}
										else
										{
											txtFirstName.Text = accountData.account_title.Substring(0, sInd);
										}
									}

									// The names grid is revealed. The accept button is "change
									// name", so true means the user wants to edit. The method then
									// focuses the first name and returns false, with isVerified
									// set so the next submit skips the request. Choosing proceed
									// falls through and returns true.
									namesGrid.IsVisible = true;

									if (await DisplayAlert(AppResources.bankVerified, AppResources.accTitle + accountData.account_title, AppResources.changeName, AppResources.proceed))
									{
										txtFirstName.IsTextFocused = true;

										isVerified = true;
										return false;
									}

								}
								// Case: Account Title is SAME as Beneficiary name, NO Confirmation required
								else if (accountData.account_title.Trim().Equals(bankRequest.beneficiary_name, StringComparison.OrdinalIgnoreCase))
								{
									// The title is trimmed and compared case-insensitively with
									// the name that was sent. A match needs only an informational
									// alert.
									await DisplayAlert(accountData.message_title, accountData.message_description, AppResources.proceed);
								}
								// Case: Account Title is DIFFERENT from Beneficiary name, Confirmation required
								else if (await DisplayAlert(accountData.message_title, accountData.message_description, AppResources.replaceName, AppResources.proceedAnyway))
								{
									// The user chose to replace the name. An existing beneficiary
									// is renamed on the server first, and if that fails the method
									// stops before touching the fields.
									if (bene != null)
									{
										if (!await Utils.UpdateBeneName(bene.beneficiary_id, accountData.account_title, "")) // Notify beneficiary name updation
										{
											await DisplayAlert(AppResources.error, response.message, AppResources.ok);
											return false;
										}
									}

									// The same title split as above, now writing the returned
									// title into the visible name fields.
									txtFirstName.Text = accountData.account_title;
									txtLastName.Text = "NA";

									if (accountData.account_title.Trim().Contains(" "))
									{
										int sInd = accountData.account_title.LastIndexOf(' ');
										txtLastName.Text = accountData.account_title.Substring(sInd + 1);

										// Middle name field available and there's at least one space still left in account title (assumes name may have 2 spaces and 3 parts)
										if (txtMiddleName.IsVisible && accountData.account_title.Substring(0, sInd).Trim().Contains(" "))
										{
											var name = (accountData.account_title.Substring(0, sInd));
											sInd = name.LastIndexOf(' ');
											txtFirstName.Text = name.Substring(0, sInd);
											txtMiddleName.Text = name.Substring(sInd + 1);
										}
										else
										{
											txtFirstName.Text = accountData.account_title.Substring(0, sInd);
										}
									}

									// The in-memory beneficiary takes the new names. The picker
									// list is rebuilt from beneData, beneAdded is set, and this
									// beneficiary is selected again.
									if (bene != null)
									{
										bene.first_name = txtFirstName.Text;
										bene.last_name = txtLastName.Text;
										bene.middle_name = txtMiddleName.Text;

										if (beneData?.beneficiaries != null)
										{
											txtBene.ItemsList = beneData.beneficiaries.Select(b => new DataItem()
											{
												id = b.beneficiary_id,
												name = b.name,
											}).ToList();
										}

										beneAdded = true;
										txtBene.SelectedValue = bene.beneficiary_id;
									}
								}
								else
								{
									// The user kept a different name, so an acknowledgement is
									// required. Agreeing records a warning with code "2002", and
									// going back returns false. With a beneficiary the log is sent
									// now. Without one it is not sent here: addLog is set and
									// logRequest stays populated.
									if (await DisplayAlert(AppResources.ackTxt, accountData.warning_message, AppResources.agree, AppResources.goBack))
									{
										logRequest = new LogWarning()
										{
											response = accountData.message_title + ", " + accountData.message_description,
											action_code = "2002",
											beneficiary_id = bene?.beneficiary_id,
											sender_name = Utils.User?.name,
											post_data = bankRequest,
										};

										if (bene != null)
										{
											addLog = false;
											Utils.AddBeneLog(logRequest);
										}
										else
										{
											addLog = true;
										}
									}
									else
									{
										return false;
									}
								}
							}
							// Case: Bank Account is Questionable `OR` Scheme is Unavailable
							else
							{
								// The account was not verified. Unless proceed_decision is false,
								// the user may proceed anyway. Otherwise only a cancel alert is
								// shown, result stays false, and the method returns false.
								bool result = false;

								if (accountData.proceed_decision != false)
								{
									result = await DisplayAlert(accountData.message_title, accountData.message_description, AppResources.proceedAnyway, AppResources.cancel);
								}
								else
								{
									await DisplayAlert(accountData.message_title, accountData.message_description, AppResources.cancel);
								}

								if (result)
								{
									result = await DisplayAlert(AppResources.ackTxt, accountData.warning_message, AppResources.agree, AppResources.goBack);
									if (result)
									{
										// The action code is "2003" when the server reported a
										// service error and "2004" otherwise. The send-or-flag
										// handling is the same as for code "2002".
										logRequest = new LogWarning()
										{
											response = accountData.message_title + ", " + accountData.message_description,
											action_code = accountData.service_error ? "2003" : "2004",
											beneficiary_id = bene?.beneficiary_id,
											sender_name = Utils.User?.name,
											post_data = bankRequest,
										};

										if (bene != null)
										{
											addLog = false;
											Utils.AddBeneLog(logRequest);
										}
										else
										{
											addLog = true;
										}

										// When the name fields were hidden, they are revealed and
										// focused and false is returned, so the user fills in
										// names before submitting again. isVerified prevents
										// another check.
										if (namesGrid.IsVisible == false)
										{
											namesGrid.IsVisible = true;
											txtFirstName.IsTextFocused = true;
											isVerified = true;
											return false;
										}
									}
									else
									{
										return false;
									}
								}
								else
								{
									return false;
								}
							}

							// Reached only from paths that let the user proceed. The account is
							// marked verified on both the page and the selected bank.
							isVerified = true;
							if (bank != null)
							{
								bank.account_verification = true;
							}

							return true;
						}
						else
						{
							// A non-1000 response shows the server message and falls through to
							// return false.
							await DisplayAlert(AppResources.error, response.message, AppResources.ok);
						}
					}
					else
					{
						// Validation is not required or already done, so the caller may proceed.
						return true;
					}
				}
				else
				{
					if (Device.RuntimePlatform == "Android")
					{
						Helpers.Toast.LongMessage(AppResources.msgNoInternet);
					}
					else
					{
						await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
					}
				}
			}
			catch (Exception)
			{
				// Any exception shows a generic error and the method returns false.
				if (Device.RuntimePlatform == "Android")
				{
					Helpers.Toast.LongMessage(AppResources.msgSomethingWrong);
				}
				else
				{
					await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
				}
			}

			return false;
		}


		// ONLY For Validateded PAYER's
		private async Task<Boolean> VerifyWalletAccount()
		{
			// exThrown records that the catch ran, so the error message is shown after the try
			// block. Apart from that, the flow mirrors VerifyBankAccount, but it runs only for the
			// Wallet receive method. It sends amounts, operator and phone, and on success stores a
			// partner reference code and marks the beneficiary.
			int exThrown = 0;

			try
			{
				if (SendPacket.IsValidate && SendPacket.RecMethod.Equals("Wallet", StringComparison.OrdinalIgnoreCase) && !isVerified)
				{
					if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
					{
						var restClient = new RestClient();

						// The receiver number is the trimmed dial code followed by the typed
						// number with rgx matches removed. The beneficiary name is built the same
						// way as in the bank check.
						var validateReq = new
						{
							payer_id = SendPacket.PayerId,
							receiver_amount = SendPacket.RecAmount,
							sender_amount = SendPacket.SendAmount,
							mno_name = txtMNO.SelectedValue,
							receiver_number = txtNumber.Code.Trim() + rgx.Replace(txtNumber.Text, ""),
							beneficiary_name = (txtFirstName.Text + " " + txtMiddleName.Text).Trim() + " " + txtLastName.Text,
							receiver_beneficiary_id = bene?.beneficiary_id,
							locale_country_code = SendPacket.RecCountry,
							sender_name = Utils.User?.name,
							sender_phone = Utils.User?.phone,
							exchange_rate = SendPacket.ExchangeRate
						};

						var responseStr = await restClient.PostAsync(SendPacket.ValidationURL, validateReq);
						var response = JsonConvert.DeserializeObject<Response>(responseStr);

						if (response.code == 1000)
						{
							var accountData = JsonConvert.DeserializeObject<AccountValidation>(response.data.ToString());

							if (accountData.is_verified)
							{
								// The reference code is stored as soon as verification succeeds,
								// before any prompt, so it is kept even when the user goes back to
								// edit names.
								SendPacket.PartnerRefrenceCode = accountData.partner_reference_code;

								// This is PICKUP Request and Bene name fields are not visible
								if (namesGrid.IsVisible == false)
								{
									txtFirstName.Text = accountData.account_title;
									txtLastName.Text = "NA";

									if (accountData.account_title.Trim().Contains(" "))
									{
										int sInd = accountData.account_title.LastIndexOf(' ');
										txtLastName.Text = accountData.account_title.Substring(sInd + 1);

										// Middle name field available and there's at least one space still left in account title (assumes name may have 2 spaces and 3 parts)
										if (txtMiddleName.IsVisible && accountData.account_title.Substring(0, sInd).Trim().Contains(" "))
										{
											var name = (accountData.account_title.Substring(0, sInd));
											sInd = name.LastIndexOf(' ');
											txtFirstName.Text = name.Substring(0, sInd);
											txtMiddleName.Text = name.Substring(sInd + 1);
										}
										else
										{
											txtFirstName.Text = accountData.account_title.Substring(0, sInd);
										}
									}

									namesGrid.IsVisible = true;

									if (await DisplayAlert(AppResources.walletVerified, AppResources.accTitle + accountData.account_title, AppResources.changeName, AppResources.proceed))
									{
										txtFirstName.IsTextFocused = true;
										isVerified = true;
										return false;
									}

								}
								// Case: Account Title is SAME as Beneficiary name, NO Confirmation required
								else if (accountData.account_title.Trim().Equals(validateReq.beneficiary_name, StringComparison.OrdinalIgnoreCase))
								{
									await DisplayAlert(accountData.message_title, accountData.message_description, AppResources.proceed);
								}
								// Case: Account Title is DIFFERENT from Beneficiary name, Confirmation required
								else if (await DisplayAlert(accountData.message_title, accountData.message_description, AppResources.replaceName, AppResources.proceedAnyway))
								{
									if (bene != null)
									{
										if (!await Utils.UpdateBeneName(bene.beneficiary_id, accountData.account_title, "")) // Notify beneficiary name updation
										{
											await DisplayAlert(AppResources.error, response.message, AppResources.ok);
											return false;
										}
									}

									txtFirstName.Text = accountData.account_title ?? "";
									txtLastName.Text = "NA";

									if (accountData.account_title.Trim().Contains(" "))
									{
										int sInd = accountData.account_title.LastIndexOf(' ');
										txtLastName.Text = accountData.account_title.Substring(sInd + 1);

										// Middle name field available and there's at least one space still left in account title (assumes name may have 2 spaces and 3 parts)
										if (txtMiddleName.IsVisible && accountData.account_title.Substring(0, sInd).Trim().Contains(" "))
										{
											var name = (accountData.account_title.Substring(0, sInd));
											sInd = name.LastIndexOf(' ');
											txtFirstName.Text = name.Substring(0, sInd);
											txtMiddleName.Text = name.Substring(sInd + 1);
										}
										else
										{
											txtFirstName.Text = accountData.account_title.Substring(0, sInd);
										}
									}

									if (bene != null)
									{
										bene.first_name = txtFirstName.Text;
										bene.last_name = txtLastName.Text;
										bene.middle_name = txtMiddleName.Text;

										if (beneData?.beneficiaries != null)
										{
											txtBene.ItemsList = beneData.beneficiaries.Select(b => new DataItem()
											{
												id = b.beneficiary_id,
												name = b.name,
											}).ToList();
										}

										beneAdded = true;
										txtBene.SelectedValue = bene.beneficiary_id;
									}
								}
								else
								{
									if (await DisplayAlert(AppResources.ackTxt, accountData.warning_message, AppResources.agree, AppResources.goBack))
									{
										logRequest = new LogWarning()
										{
											response = accountData.message_title + ", " + accountData.message_description,
											action_code = "2002",
											beneficiary_id = bene?.beneficiary_id,
											sender_name = Utils.User?.name,
											post_data = validateReq,
										};

										if (bene != null)
										{
											addLog = false;
											Utils.AddBeneLog(logRequest);
										}
										else
										{
											addLog = true;
										}
									}
									else
									{
										return false;
									}
								}
							}
							// Case: Mobile Account is Questionable `OR` Scheme is Unavailable
							else
							{
								bool result = false;

								if (accountData.proceed_decision != false)
								{
									result = await DisplayAlert(accountData.message_title, accountData.message_description, AppResources.proceedAnyway, AppResources.cancel);
								}
								else
								{
									await DisplayAlert(accountData.message_title, accountData.message_description, AppResources.cancel);
								}

								if (result)
								{
									result = await DisplayAlert(AppResources.ackTxt, accountData.warning_message, AppResources.agree, AppResources.goBack);
									if (result)
									{
										logRequest = new LogWarning()
										{
											response = accountData.message_title + ", " + accountData.message_description,
											action_code = accountData.service_error ? "2003" : "2004",
											beneficiary_id = bene?.beneficiary_id,
											sender_name = Utils.User?.name,
											post_data = validateReq,
										};

										if (bene != null)
										{
											addLog = false;
											Utils.AddBeneLog(logRequest);
										}
										else
										{
											addLog = true;
										}

										if (namesGrid.IsVisible == false)
										{
											namesGrid.IsVisible = true;
											txtFirstName.IsTextFocused = true;
											isVerified = true;
											return false;
										}
									}
									else
									{
										return false;
									}
								}
								else
								{
									return false;
								}
							}

							// is_verify is set to "t" only on paths that reach the end of the
							// method. Early returns that ask for name edits leave it unchanged.
							if (bene != null)
							{
								bene.is_verify = "t";
							}

							isVerified = true;
							return true;
						}
						else
						{
							await DisplayAlert(AppResources.error, response.message, AppResources.ok);
						}
					}
					else
					{
						if (Device.RuntimePlatform == "Android")
						{
							Helpers.Toast.LongMessage(AppResources.msgNoInternet);
						}
						else
						{
							await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
						}
					}
				}
				else
				{
					// Validation is not required, the method is not Wallet, or the account is
					// already verified, so the caller may proceed.
					return true;
				}
			}
			catch
			{
				exThrown = 1;
			}

			// Only the exception path shows the generic error. Server errors were already reported
			// inside the try block, and all of these paths return false.
			switch (exThrown)
			{
				case 1:
					if (Device.RuntimePlatform == "Android")
					{
						Helpers.Toast.LongMessage(AppResources.msgSomethingWrong);
					}
					else
					{
						await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
					}
					break;
			}

			return false;
		}

		/// <summary>
		/// Fetches the operators for a payer with a GET, with no connectivity check. It returns the
		/// list on code 1000. It returns null for any other code or after an exception, so callers
		/// must handle null.
		/// </summary>
		public async Task<List<DataItem>> GetMNOsList(string payerId)
		{
			try
			{
				var restClient = new RestClient();
				var responseStr = await restClient.GetAsync("beneficiary/mno/" + payerId);
				var response = JsonConvert.DeserializeObject<Response>(responseStr);

				if (response.code == 1000)
				{
					return JsonConvert.DeserializeObject<List<DataItem>>(response.data.ToString());
				}
			}
			catch
			{
				if (Device.RuntimePlatform == "Android")
				{
					Helpers.Toast.LongMessage(AppResources.msgSomethingWrong);
				}
				else
				{
					await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
				}
			}

			return null;
		}

		/// <summary>
		/// Resets the selected bank, clears every bank input and hides them all. It then shows and
		/// configures only the controls whose field from beneData.bank_fields is required. Any
		/// exception, such as beneData being null, is swallowed, which can leave the fields cleared
		/// and hidden.
		/// </summary>
		void SetBankFields()
		{
			try
			{
				bank = null;
				// This chained assignment sets every listed text, and the picker selection, to an
				// empty string.
				txtBeneBank.SelectedValue = 
					txtBank.Text = 
					txtBankText.Text = 
					txtBranch.Text =
					txtBranchSelect.Text =
					txtAccType.Text =
					txtAcc.Text =
					txtIban.Text =
					txtNotification.Text = "";

				// Hide all by default
				txtBank.IsVisible =
					frameNotification.IsVisible =
					txtIban.IsVisible = txtAcc.IsVisible = txtAccType.IsVisible = txtBranchSelect.IsVisible = txtBranch.IsVisible = txtBankText.IsVisible = false;

				// Because of the filter, f.is_required is always true inside the loop, so each
				// matched control becomes visible and, where set, required. Names are matched
				// case-sensitively, and unrecognised names are ignored.
				foreach (var f in beneData.bank_fields.Where(f => f.is_required))
				{
					if (f.name.Equals("name"))
					{
						// isBanktext chooses between the free-text bank entry and txtBank. Only
						// the free-text entry gets Required and regex rules.
						if (isBanktext)
						{
							txtBankText.IsVisible = txtBankText.Required = f.is_required;
							txtBank.IsVisible = false;

							// The placeholder is the label, with the message in parentheses when
							// there is one. For example, label "Bank" and message "as on card"
							// give "Bank (as on card)".
							if (string.IsNullOrWhiteSpace(f.message))
							{
								txtBankText.Placeholder = f.label;
							}
							else
							{
								txtBankText.Placeholder = f.label + " (" + f.message + ")";
							}
							txtBankText.RegexString = f.regex;
							txtBankText.RegexError = f.message;
						}
						else
						{
							txtBankText.IsVisible = txtBankText.Required = false;
							txtBank.IsVisible = f.is_required;

							if (string.IsNullOrWhiteSpace(f.message))
							{
								txtBank.Placeholder = f.label;
							}
							else
							{
								txtBank.Placeholder = f.label + " (" + f.message + ")";
							}
						}
					}

					// The account type gets only visibility and a placeholder, with no Required
					// flag or regex.
					if (f.name.Equals("account_type"))
					{
						txtAccType.IsVisible = f.is_required;
						txtAccType.Placeholder = f.label;
					}

					if (f.name.Equals("branch"))
					{
						txtBranch.IsVisible = txtBranch.Required = f.is_required;
						if (string.IsNullOrWhiteSpace(f.message))
						{
							txtBranch.Placeholder = f.label;
						}
						else
						{
							txtBranch.Placeholder = f.label + " (" + f.message + ")";
						}
						txtBranch.RegexString = f.regex;
						txtBranch.RegexError = f.message;
					}

					// The account field gets the server regex and its message, which also serve as
					// the validation error text.
					if (f.name.Equals("account"))
					{
						txtAcc.IsVisible = txtAcc.Required = f.is_required;
						if (string.IsNullOrWhiteSpace(f.message))
						{
							txtAcc.Placeholder = f.label;
						}
						else
						{
							txtAcc.Placeholder = f.label + " (" + f.message + ")";
						}
						txtAcc.RegexString = f.regex;
						txtAcc.RegexError = f.message;
					}

					// The IBAN field is set up the same way as the account field: visible,
					// required, and given a placeholder and regex.
					if (f.name.Equals("iban"))
					{
						txtIban.IsVisible = txtIban.Required = f.is_required;
						if (string.IsNullOrWhiteSpace(f.message))
						{
							txtIban.Placeholder = f.label; 
						}
						else
						{
							txtIban.Placeholder = f.label + " (" + f.message + ")";
						}
						txtIban.RegexString = f.regex; 
						txtIban.RegexError = f.message;
					}
				}
			}
			catch{}
		}


	}
}
