/*
 * Starts the app by storing localized default mail and phone recipients in the persisted
 * properties when they are missing, saving them, and then showing the main page.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ToothScout.Localized;

namespace ToothScout
{
    public partial class App : Application
    {
		/// <summary>
		/// Static, so one selected tooth is shared app-wide; it is not assigned here.
		/// </summary>
		public static SelectedTooth SelectedTooth;

        public App()
        {
            InitializeComponent();

			// The key check means a value stored on an earlier run is kept rather than replaced by
			// the localized default.
			if (!Current.Properties.ContainsKey("mailRecipient"))
			{
				Current.Properties["mailRecipient"] = LocalizedExtension.ProvideValue("MailRecipient");
			}
			if (!Current.Properties.ContainsKey("phoneRecipient"))
			{
				Current.Properties["phoneRecipient"] = LocalizedExtension.ProvideValue("PhoneRecipient");
			}
			// The returned task is not awaited, so the main page is created before the save
			// completes.
			Current.SavePropertiesAsync();

            MainPage = new ToothScoutPage();
        }



        protected override void OnStart()
        {
            // Handle when your app starts
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }
    }
}
