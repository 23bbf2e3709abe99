/*
 * Shows a modal alert inside the page and lets calling code await the user's choice. Display fills
 * in the title, message and up to two button captions, arranges the buttons, makes the view
 * visible, then waits on a shared TaskCompletionSource. A button tap or Close completes that
 * source and hides the view, and the awaited call returns the tapped button's caption, or an empty
 * string after Close. Display must run first, because it creates the source that the other two
 * complete.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlertView : Grid
    {
        /// <summary>
        /// Display replaces this source on each call. Completing it a second time throws, and that
        /// exception is swallowed by the catch blocks.
        /// </summary>
        private TaskCompletionSource<bool> _clicked;
        private string ClickedBtnText = "";

        public AlertView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// A false value hides the close button and the back image, and gives the title 20
        /// horizontal and 15 vertical margin in place of a 20 right margin.
        /// </summary>
        public bool Closeable 
        {
            get => btnClose.IsVisible;
            set
            {
                if(!value)
                    txtTitle.Margin = new Thickness(20, 15);
                else
                    txtTitle.Margin = new Thickness(0, 0, 20, 0);
                btnClose.IsVisible = imgBack.IsVisible = value;
            }
        }
        public String Title { get { return txtTitle.Text; } set { txtTitle.Text = value; } }
        public String Message { get { return txtMsg.Text; } set { txtMsg.Text = value; } }
        public String ErrorButtonText { get { return btnError.Text; } set { btnError.Text = value; } }
        public String ButtonSuccessText { get { return btnSuccess.Text; } set { btnSuccess.Text = value; } }
        /// <summary>
        /// Write-only. A value of 2 gives each button one column. A value of 1 stretches the single
        /// shown button across both columns. Any other value hides both buttons.
        /// </summary>
        public int NoOfButton
        {
            set
            {
                try
                {
                    if (value == 2)
                    {
                        btnSuccess.SetValue(ColumnSpanProperty, 1);
                        btnError.SetValue(ColumnSpanProperty, 1);
                        btnError.IsVisible = true;
                        btnSuccess.IsVisible = true;
                    }
                    else if (value == 1)
                    {
                        // With one button, the choice depends on the success button's current
                        // text. Display clears that text when it is given a blank value.
                        if (!string.IsNullOrWhiteSpace(btnSuccess.Text))
                        {
                            btnError.IsVisible = false;
                            btnSuccess.SetValue(ColumnSpanProperty, 2);
                            btnSuccess.IsVisible = true;
                        }
                        else
                        {
                            btnSuccess.IsVisible = false;
                            btnError.SetValue(ColumnSpanProperty, 2);
                            btnError.IsVisible = true;
                        }
                    }
                    else
                    {
                        btnError.IsVisible = false;
                        btnSuccess.IsVisible = false;
                    }
                }
                catch
                {

                }
            }
        }
        /// <summary>
        /// Works only while Closeable is true. Called before any Display, it hits a null source,
        /// the catch absorbs it, and the method still returns true.
        /// </summary>
        public bool Close()
        {
            try
            {
                if(Closeable)
                {
                    ClickedBtnText = "";
                    _clicked.SetResult(true);
                    this.IsVisible = false;
                }
            }
            catch
            {

            }
            return true;
        }
        /// <summary>
        /// For example, Display("T", "M", "OK") counts one button, so OK spans both columns.
        /// Display("T", "M", "", "Cancel") clears the success caption, so Cancel spans both columns
        /// instead.
        /// </summary>
        public async Task<String> Display(String Title, String Message, String SuccessButton = "", String ErrorButton = "")
        {
            try
            {
                _clicked = new TaskCompletionSource<bool>();
                ClickedBtnText = "";
                txtTitle.Text = Title;
                txtMsg.Text = Message;
                int i = 0;
                if (!string.IsNullOrWhiteSpace(SuccessButton))
                {
                    ButtonSuccessText = SuccessButton; i++;
                }
                else
                {
                    ButtonSuccessText = "";
                }
                // A blank error caption is left as it was, but it is not counted in i.
                if (!string.IsNullOrWhiteSpace(ErrorButton))
                { ErrorButtonText = ErrorButton; i++; }
                NoOfButton = i;

                this.IsVisible = true;

                await _clicked.Task;
                return ClickedBtnText;
            }
            catch
            {

            }
            return "";
        }
        /// <summary>
        /// Reading the caption before completing the source makes the awaiting Display return this
        /// button's text.
        /// </summary>
        private void Button_Clicked(object sender, EventArgs e)
        {
            try
            {
                ClickedBtnText = ((Button)sender).Text;
                _clicked.SetResult(true);
                this.IsVisible = false;
            }
            catch
            {

            }
        }
    }
}
