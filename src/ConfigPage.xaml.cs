/*
 * Lets the user view and edit nine contact and recipient values that persist in the application's
 * property dictionary. The constructor fills each entry from the value stored under its key and
 * leaves an entry untouched when the key is absent. The click handler writes every entry back
 * under the same keys, starts a save, shows a localized confirmation and asks the owning
 * ToothScoutPage to return home. The page keeps that ToothScoutPage only so the handler can call
 * SetHome on it.
 */
using System;
using Xamarin.Forms;

namespace ToothScout
{
    public partial class ConfigPage : ContentPage
    {
        ToothScoutPage master;
        public ConfigPage(ToothScoutPage master)
        {
            this.master = master;

            // Set bindings
            this.BindingContext = this;
            // InitializeComponent creates the named entry controls, so it must run before the
            // fields below are filled; otherwise entryName and the rest would still be null.
            InitializeComponent();
           
            // Get current settings
            if (Application.Current.Properties.ContainsKey("name"))
            {
                // The "as string" cast yields null for a value of another type, which leaves the
                // entry empty instead of throwing.
                entryName.Text = Application.Current.Properties["name"] as string;
            }
            if (Application.Current.Properties.ContainsKey("contactPerson"))
            {
                entryContactPerson.Text = Application.Current.Properties["contactPerson"] as string;
            }
            if (Application.Current.Properties.ContainsKey("street"))
            {
                entryStreet.Text = Application.Current.Properties["street"] as string;
            }
            if (Application.Current.Properties.ContainsKey("zip"))
            {
                entryZip.Text = Application.Current.Properties["zip"] as string;
            }
            if (Application.Current.Properties.ContainsKey("city"))
            {
                entryCity.Text = Application.Current.Properties["city"] as string;
            }
            if (Application.Current.Properties.ContainsKey("phone"))
            {
                entryPhone.Text = Application.Current.Properties["phone"] as string;
            }
            if (Application.Current.Properties.ContainsKey("customerId"))
            {
                entryCustomerId.Text = Application.Current.Properties["customerId"] as string;
            }
            if (Application.Current.Properties.ContainsKey("mailRecipient"))
            {
                entryMailRecipient.Text = Application.Current.Properties["mailRecipient"] as string;
            }
            if (Application.Current.Properties.ContainsKey("phoneRecipient"))
            {
                entryPhoneRecipient.Text = Application.Current.Properties["phoneRecipient"] as string;
            }
        }


        /// <summary>
        /// All nine keys are overwritten, empty or null text included, so clearing an entry
        /// replaces the stored value rather than keeping the old one.
        /// </summary>
        void Handle_Clicked(object sender, System.EventArgs e)
        {
            Application.Current.Properties["name"] = entryName.Text;
            Application.Current.Properties["contactPerson"] = entryContactPerson.Text;
            Application.Current.Properties["street"] = entryStreet.Text;
            Application.Current.Properties["zip"] = entryZip.Text;
            Application.Current.Properties["city"] = entryCity.Text;
            Application.Current.Properties["phone"] = entryPhone.Text;
            Application.Current.Properties["customerId"] = entryCustomerId.Text;
            Application.Current.Properties["mailRecipient"] = entryMailRecipient.Text;
            Application.Current.Properties["phoneRecipient"] = entryPhoneRecipient.Text;
            // The save is started but not awaited, so the alert and the navigation below run
            // without waiting for it to finish.
            Application.Current.SavePropertiesAsync();

            this.DisplayAlert(Localized.LocalizedExtension.ProvideValue("ConfigConfigSave"), Localized.LocalizedExtension.ProvideValue("ConfigConfigSaved"), Localized.LocalizedExtension.ProvideValue("Ok"));
            // DisplayAlert is not awaited either, so SetHome runs while the alert is still
            // showing.
            master.SetHome();
        }
    }
}
