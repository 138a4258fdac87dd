/*
 * Opens the dialer with a number filled in, and raises the activity's PhoneCalled again as its own
 * event once the dialer returns.
 */
using System;
using Android.App;
using Android.Content;
using Xamarin.Forms;

[assembly: Dependency(typeof(ToothScout.Droid.Phone))]
namespace ToothScout.Droid
{
    /// <summary>
    /// Orders through the device's dialer; MainActivity.PhoneCalled is passed on when it returns.
    /// </summary>
    public class Phone : IPhone
    {
        public event EventHandler PhoneCalled;

        public bool PhoneAvailable(string number)
        {
            return CreateIntent(number).ResolveActivity(((Activity)Forms.Context).PackageManager) != null;
        }

        public void Call(string number)
        {
            var activity = (MainActivity)Forms.Context;
            // Removing before adding keeps a single subscription across repeated calls.
            activity.PhoneCalled -= Activity_PhoneCalled;
            activity.PhoneCalled += Activity_PhoneCalled;
            activity.StartActivityForResult(CreateIntent(number), MainActivity.PhoneId);
        }

        void Activity_PhoneCalled(object sender, EventArgs e)
        {
            PhoneCalled?.Invoke(this, e);
        }

        static Intent CreateIntent(string number)
        {
            // ActionDial only puts the number into the dialer and the user places the call, so no
            // call permission is needed. The number is appended to tel: unescaped.
            return new Intent(Intent.ActionDial, Android.Net.Uri.Parse("tel:" + number));
        }
    }
}
