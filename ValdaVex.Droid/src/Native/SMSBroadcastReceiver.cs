/*
 * Receives the Play services SMS Retriever broadcast and forwards the retrieved message text to
 * shared code through MessagingCenter under "OTPReceived". The receiver is exported so the system
 * can deliver to it, and the permission restricts senders to holders of the Play services send
 * permission. Only a Success status forwards anything; Timeout and other codes are ignored, and
 * any exception is swallowed.
 */
using System;
using Android.App;
using Android.Content;
using Android.Gms.Auth.Api.Phone;
using Android.Gms.Common.Apis;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Xamarin.Forms;

namespace ValdaVex.Droid.Native
{
    [BroadcastReceiver(Exported = true, Permission = "com.google.android.gms.auth.api.phone.permission.SEND")]
    [IntentFilter(new[] { SmsRetriever.SmsRetrievedAction })]
    public class SMSBroadcastReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            try
            {
                if (intent.Action != SmsRetriever.SmsRetrievedAction)
                {
                    return;
                }

                var extras = intent.Extras;
                if (extras == null)
                {
                    return;
                }

                // The status extra is a Statuses object whose code picks the branch below.
                var status = (Statuses)extras.Get(SmsRetriever.ExtraStatus);
                switch (status.StatusCode)
                {
                    case CommonStatusCodes.Success:
                        // Get SMS message contents
                        var message = (string)extras.Get(SmsRetriever.ExtraSmsMessage);
                        // The whole message text is sent, not an extracted code, and the string
                        // itself is the sender, so subscribers must subscribe with a string sender
                        // type.
                        MessagingCenter.Send(message, "OTPReceived");
                        break;

                    case CommonStatusCodes.Timeout:
                        // Waiting for SMS timed out (5 minutes)
                        break;
                }
            }
            catch
            {
            }
        }
    }
}
