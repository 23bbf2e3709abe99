/*
 * A four-box entry for a four-character code, where typing in a box moves focus forward and
 * emptying one moves it back. Every TextChanged handler re-reads the joined Text and, once it
 * holds four characters, raises OnCompleted with that box's sender and arguments. Text can be set
 * to clear the boxes and, off iOS, refill them from a four-character value. IsTextFocused and the
 * tap handlers decide which box gets focus.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OtpEntry : StackLayout
    {
        /// <summary>
        /// A plain delegate property, not an event, so only one handler is held; it stays null
        /// until assigned, hence the null-conditional Invoke calls.
        /// </summary>
        public EventHandler OnCompleted { get; set; } = null;

        public OtpEntry()
        {
            InitializeComponent();
            // The boxes start empty rather than null, so Text can join them from the first digit.
            txt1.Text = txt2.Text = txt3.Text = txt4.Text = "";

            txt1.TextChanged += (s, e) =>
            {
                // txt1 has no box before it, so clearing it moves focus nowhere.
                if (txt1.Text.Length > 0)
                {
                    txt2.Focus();
                }
                // This check runs even when txt1 was just emptied, but the joined Text is then at
                // most three characters.
                if (Text.Length == 4)
                {
                    OnCompleted?.Invoke(s,e);
                }
            };

            txt2.TextChanged += (s, e) =>
            {
                if (txt2.Text.Length > 0)
                {
                    txt3.Focus();
                    if (Text.Length == 4)
                    {
                        OnCompleted?.Invoke(s,e);
                    }                    
                }
                else if (txt2.Text.Length == 0)
                {
                    txt1.Focus();
                }
            };

            txt3.TextChanged += (s, e) =>
            {
                if (txt3.Text.Length > 0)
                {
                    txt4.Focus();
                    if (Text.Length == 4)
                    {
                        OnCompleted?.Invoke(s,e);
                    }
                }
                else if (txt3.Text.Length == 0)
                {
                    txt2.Focus();
                }
            };

            txt4.TextChanged += (s, e) =>
            {
                // txt4 is the last box, so a digit here only tests for completion.
                if (txt4.Text.Length == 0)
                {
                    txt3.Focus();
                }
                else if (Text.Length == 4)
                {
                    OnCompleted?.Invoke(s, e);
                }
            };
        }


        public string Text
        {
            get
            {
                // Whitespace is trimmed away and does not count, so "1", " ", "3", "4" gives
                // "134", of length 3, and does not complete.
                return txt1.Text.Trim() + txt2.Text.Trim() + txt3.Text.Trim() + txt4.Text.Trim();
            }
            set
            {
                try
                {
                    // Clearing a non-empty box fires its handler and moves focus back one box.
                    // Because txt2 is cleared last, a filled txt2 leaves focus on txt1.
                    txt4.Text = txt3.Text = txt1.Text = "";
                    txt2.Text = "";

                    // On iOS the value is not applied: the boxes are only cleared, and txt1 is
                    // focused after a 100 ms delay on the main thread.
                    if (Xamarin.Forms.Device.RuntimePlatform == "iOS")
                    {
                        Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(async () =>
                        {
                            await System.Threading.Tasks.Task.Delay(100);
                            txt1.Focus();
                        });
                    }
                    else if (value?.Length == 4)
                    {
                        char[] c = value.ToCharArray();
                        // Each assignment fires that box's TextChanged handler. If all four
                        // characters are non-whitespace, the txt4 assignment makes Text four long
                        // and raises OnCompleted.
                        txt1.Text = c[0].ToString();
                        txt2.Text = c[1].ToString();
                        txt3.Text = c[2].ToString();
                        txt4.Text = c[3].ToString();
                    }
                }
                catch { }
            }
        }

        public string Placeholder
        {
            set
            {
                lbl.Text = value;
            }
        }


        public bool IsOtp
        {
            set
            {
                // The assigned value is not read: any assignment applies the resource border
                // colour and start-aligns the label.
                frame.BorderColor = (Color)Application.Current.Resources["sybefenFrameBorder"];
                lbl.HorizontalOptions = LayoutOptions.Start;
            }
        }

        public bool IsTextFocused
        {
            set
            {
                // Focuses the first empty box. If all four are filled, nothing gets focus.
                if (value && IsEnabled)
                {
                    if (txt1.Text.Length == 0)
                    {
                        txt1.Focus();
                    }
                    else if (txt2.Text.Length == 0)
                    {
                        txt2.Focus();
                    }
                    else if (txt3.Text.Length == 0)
                    {
                        txt3.Focus();
                    }
                    else if (txt4.Text.Length == 0)
                    {
                        txt4.Focus();
                    }
                }
                else
                {
                    // Reached on false or when the control is disabled, and clears focus from
                    // every box.
                    txt4.Unfocus();
                    txt3.Unfocus();
                    txt2.Unfocus();
                    txt1.Unfocus();
                }
            }
        }

        /// <summary>
        /// Each tap focuses its own box directly, skipping the first-empty-box rule used by
        /// IsTextFocused.
        /// </summary>
        void Otp1_Tapped(object sender, EventArgs e)
        {
            txt1.Focus();
        }

        void Otp2_Tapped(object sender, EventArgs e)
        {
            txt2.Focus();
        }

        void Otp3_Tapped(object sender, EventArgs e)
        {
            txt3.Focus();
        }

        void Otp4_Tapped(object sender, EventArgs e)
        {
            txt4.Focus();
        }
    }
}
