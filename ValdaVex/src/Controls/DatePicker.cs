/*
 * A date field that pairs a typed entry (txt) with a date picker (datePicker), keeps the two in
 * sync and reports problems in lblError. Users either type dd-MM-yyyy, with dashes inserted as
 * they type, or use the button to open the picker, whose choice is written back into the text.
 * Text reads and writes the value as yyyy-MM-dd, while IsValid checks the typed text for the
 * required, format and range rules. Placeholder gains a " (dd-mm-yyyy)" hint on focus or typing
 * and loses it when the field is cleared and left or set empty.
 */
using System;
using System.Globalization;
using System.CodeDom.Compiler;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Controls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DatePicker : Grid
	{
		public bool Required { get; set; } = true;

		public DatePicker()
		{
			InitializeComponent();

			// Before opening the picker, the text is filled with the picker's current date, so a
			// blank field shows a value at once.
			btn.Clicked += (s, e) =>
			{
				txt.Text = datePicker.Date.ToString("dd-MM-yyyy");
				IsValid();
				datePicker.Focus();
			};

			datePicker.DateSelected += (s, e) =>
			{
				txt.Text = datePicker.Date.ToString("dd-MM-yyyy");
				lblError.IsVisible = false;
				// Subscribers receive a null sender and null arguments and must not rely on
				// either.
				OnTextChanged?.Invoke(null, null);
			};
		}

		public delegate void OnTextChangedDelegate(object sender, TextChangedEventArgs e);
		public OnTextChangedDelegate OnTextChanged { get; set; }

		public string Placeholder { get { return txt.Placeholder; } set { txt.Placeholder = value; } }
		public string ErrorText { get { return lblError.Text; } set { lblError.Text = value; } }
		public bool IsErrorVisible { get { return lblError.IsVisible; } set { lblError.IsVisible = value; } }
		public DateTime MinimumDate { get { return datePicker.MinimumDate; } set { datePicker.MinimumDate = value; } }
		public DateTime MaximumDate { get { return datePicker.MaximumDate; } set { datePicker.MaximumDate = value; } }
		
		/// <summary>
		/// The getter returns the picker's date rather than parsing the typed text, so typed input
		/// counts only once txt_Unfocused has copied it into the picker.
		/// </summary>
		public string Text {
			get {
				if (!string.IsNullOrWhiteSpace(txt.Text))
					return datePicker.Date.ToString("yyyy-MM-dd");
				else
					return "";
			}
			set {
				try
				{
					if (!string.IsNullOrWhiteSpace(value))
					{
						var date = DateTime.ParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture);

						// A date outside the picker's range is ignored and leaves the field
						// unchanged; a value that fails to parse throws and is swallowed by the
						// catch below.
						if (date >= datePicker.MinimumDate && date <= datePicker.MaximumDate)
						{

							txt.Text = DateTime.ParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture).ToString("dd-MM-yyyy");
							datePicker.Date = date;
							IsValid();
						}
					}
					else
					{
						txt.Text = "";
						// Cutting at the first "(" strips the hint, so "Start (dd-mm-yyyy)"
						// becomes "Start " with its trailing space kept.
						Placeholder = Placeholder.Split('(')[0];
					}
				} catch { }
			}
		}
		public bool Enabled {
			get { return IsEnabled; }
			set {
				if (!value)
					txt.TextColor = (Color) Application.Current.Resources["sybefenGray"];	
				else
					txt.TextColor = Color.Black;
				
				IsEnabled = value;
			}
		}
		
		public DateTime SelectedDate { get { return datePicker.Date; } }
		
		public bool IsValid()
		{
			try {
				if (string.IsNullOrWhiteSpace(txt.Text) && Required)
				{
					lblError.Text = AppResources.fieldRequired;
					lblError.IsVisible = true;
					return false;
				}
				
				// A hidden control skips the parse and range checks and is reported valid.
				if (!string.IsNullOrWhiteSpace(txt.Text) && IsVisible)
				{
					try
					{
						var date = DateTime.ParseExact(txt.Text, "dd-MM-yyyy", CultureInfo.InvariantCulture);
						
						// The range is checked only when the typed text differs from the date the
						// picker holds.
						if (datePicker.Date.ToString("dd-MM-yyyy") != txt.Text)
						{
							
							if (datePicker.MaximumDate < date)
							{
								lblError.Text = AppResources.maxDateError + datePicker.MaximumDate.ToString("dd-MM-yyyy");
								lblError.IsVisible = true;
								return false;
							} else if (datePicker.MinimumDate > date)
							{
								lblError.Text = AppResources.minDateError + datePicker.MinimumDate.ToString("dd-MM-yyyy");
								lblError.IsVisible = true;
								return false;
							}
						}
					} catch
					{
						lblError.Text = AppResources.invalidDate;
						lblError.IsVisible = true;
						return false;
					}
				}

				lblError.IsVisible = false;
			} catch { }
			return true;
		}

		public bool IsEqual(string oldVal)
		{
			try
			{
				if (string.IsNullOrWhiteSpace(oldVal))
					oldVal = "";

				// A hidden field always counts as equal, and the comparison uses the yyyy-MM-dd
				// form from Text.
				if (!IsVisible || oldVal.Equals(Text)) return true;
			} catch { }
			return false;
		}

		void txt_Unfocused(object sender, FocusEventArgs e)
		{
			try
			{
				if (string.IsNullOrWhiteSpace(txt.Text))
					Placeholder = Placeholder.Split('(')[0];

				if (IsValid())
				{
					var date = DateTime.ParseExact(txt.Text, "dd-MM-yyyy", CultureInfo.InvariantCulture);
					datePicker.Date = date;
				}
			} catch { }
		}

		void txt_TextChanged(object sender, TextChangedEventArgs e)
		{
			try
			{
				if (!Placeholder.Contains("(") && e.NewTextValue.Length > 0)
					Placeholder = Placeholder.Trim() + " (dd-mm-yyyy)";

				// At two characters, a day such as "12" gets a dash, giving "12-", while "45"
				// reverts to the old text. Backspacing from "12-" to "12" finds the old text
				// ending in "-" and also drops the digit, leaving "1". Each assignment to txt.Text
				// fires this handler again.
				if (e.NewTextValue.Length == 2)
				{
					if (e.OldTextValue.EndsWith("-")) txt.Text = e.NewTextValue.Substring(0, e.NewTextValue.Length - 1);
					else
					{
						int.TryParse(e.NewTextValue, out int day);
						if (day > 31) txt.Text = e.OldTextValue;
						else txt.Text += "-";
					}
				} else if (e.NewTextValue.Length == 5)
				{
					if (e.OldTextValue.EndsWith("-")) txt.Text = e.NewTextValue.Substring(0, e.NewTextValue.Length - 1);
					else
					{
						// The month is the last two characters: "12-13" parses 13 and reverts.
						int.TryParse(e.NewTextValue.Substring(e.NewTextValue.Length - 2, 2), out int month);
						if (month > 12) txt.Text = e.OldTextValue;
						else txt.Text += "-";
					}
				} else if (e.NewTextValue.Length == 10 && IsValid())
					txt.Unfocus();
			} catch { }
		}

		void txt_Focused(object sender, FocusEventArgs e)
		{
			if (!Placeholder.Contains("(")) Placeholder = Placeholder.Trim() + " (dd-mm-yyyy)";
		}
		
		void EntryButton_Clicked(object sender, EventArgs e)
		{
			// Unfocusing and refocusing with the cursor at the end puts the caret after the
			// current text.
			txt.CursorPosition = txt.Text?.Length ?? 0;
			txt.Unfocus();
			txt.Focus();
		}
	}
}
