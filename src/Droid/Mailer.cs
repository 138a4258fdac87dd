/*
 * Sends an order through whichever app answers a send intent of type message/rfc822, with the
 * picture as an attached file when there is one. Once that app returns, it raises the activity's
 * MailSent again as its own event.
 */
using System;
using Android.App;
using Android.Content;
using Xamarin.Forms;

[assembly: Dependency(typeof(ToothScout.Droid.Mailer))]
namespace ToothScout.Droid
{
    /// <summary>
    /// Orders through the device's mail app; MainActivity.MailSent is passed on when it returns.
    /// </summary>
    public class Mailer : IMail
    {
        public event EventHandler<MailEventArgs> MailSent;

        public bool MailAvailable()
        {
            // Asks the package manager whether any installed app resolves this intent. Android's
            // StartActivityForResult throws ActivityNotFoundException when none does.
            return CreateIntent().ResolveActivity(((Activity)Forms.Context).PackageManager) != null;
        }

        public void Mail(string recipient, string subject, string text, byte[] picture)
        {
            var activity = (MainActivity)Forms.Context;
            var intent = CreateIntent();
            // ExtraEmail takes an array of addresses, hence the one-element array.
            intent.PutExtra(Intent.ExtraEmail, new[] { recipient });
            intent.PutExtra(Intent.ExtraSubject, subject);
            intent.PutExtra(Intent.ExtraText, text);
            if (picture != null)
            {
                // The mail app reads the attachment from a file of the app's storage.
                var file = new Java.IO.File(activity.GetExternalFilesDir(null), "order.jpg");
                // Every picture overwrites the same order.jpg, so only the latest one is kept.
                System.IO.File.WriteAllBytes(file.AbsolutePath, picture);
                intent.PutExtra(Intent.ExtraStream, Android.Net.Uri.FromFile(file));
            }
            // Removing the handler before adding it keeps a single subscription however often Mail
            // is called, so MailSent fires once for each return.
            activity.MailSent -= Activity_MailSent;
            activity.MailSent += Activity_MailSent;
            activity.StartActivityForResult(intent, MainActivity.EmailId);
        }

        void Activity_MailSent(object sender, MailEventArgs e)
        {
            MailSent?.Invoke(this, e);
        }

        static Intent CreateIntent()
        {
            return new Intent(Intent.ActionSend).SetType("message/rfc822");
        }
    }
}
