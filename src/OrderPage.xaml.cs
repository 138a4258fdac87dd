/*
 * Shows the order summary for the choice held in App.SelectedTooth and lets the user send it by
 * phone or mail. The constructor turns each non-empty product field into a line and hides the
 * patient and color labels when their values are empty. The phone and mail buttons are enabled
 * only when a recipient is stored in Application.Current.Properties and the platform service can
 * use it. After a call, after a sent mail and on cancel, the user may reset, which clears
 * App.SelectedTooth and returns to the root page.
 */
using System;

using Xamarin.Forms;
using System.IO;
using ToothScout.Controls;
using ToothScout.Localized;

namespace ToothScout
{
	public partial class OrderPage : ContentPage
	{
		private ToothScoutPage master;

		public OrderPage(ToothScoutPage master)
		{
			this.master = master;

			InitializeComponent();

            // Each selected product adds one line made of the product name, the stored value, the
            // localized jaw word and a newline. For UpperJaw "A24" this gives "PhysioStar NFC+ A24
            // " followed by the text for "UpperJaw". Null or empty values add nothing, so with no
            // selection the label stays empty.
            string label = "";
            if (App.SelectedTooth.UpperJaw!=null && App.SelectedTooth.UpperJaw!="")
            {
                label = label + "PhysioStar NFC+ " + App.SelectedTooth.UpperJaw + " " + LocalizedExtension.ProvideValue("UpperJaw") + "\n";

            }
            if (App.SelectedTooth.LowerJaw != null && App.SelectedTooth.LowerJaw != "")
            {
                label = label + "PhysioStar NFC+ " + App.SelectedTooth.LowerJaw + " " + LocalizedExtension.ProvideValue("LowerJaw") + "\n";
            }
            if (App.SelectedTooth.CondyloformUpper != null && App.SelectedTooth.CondyloformUpper != "")
            {
                label = label + "Condyloform II NFC+ " + App.SelectedTooth.CondyloformUpper + " " + LocalizedExtension.ProvideValue("UpperJaw") + "\n";

            }
            if (App.SelectedTooth.CondyloformLower != null && App.SelectedTooth.CondyloformLower != "")
            {
                label = label + "Condyloform II NFC+ " + App.SelectedTooth.CondyloformLower + " " + LocalizedExtension.ProvideValue("LowerJaw") + "\n";
            }
            if (App.SelectedTooth.BonarticUpper != null && App.SelectedTooth.BonarticUpper != "")
            {
                label = label + "Bonartic II NFC+ " + App.SelectedTooth.BonarticUpper + " " + LocalizedExtension.ProvideValue("UpperJaw") + "\n";

            }
            if (App.SelectedTooth.BonarticLower != null && App.SelectedTooth.BonarticLower != "")
            {
                label = label + "Bonartic II NFC+ " + App.SelectedTooth.BonarticLower + " " + LocalizedExtension.ProvideValue("LowerJaw") + "\n";
            }
            labelChoice.Text =label;
            // Patient name and color are shown with localized captions, and each label is hidden
            // rather than left blank when its value is empty.
            if (App.SelectedTooth.PatientName != null && App.SelectedTooth.PatientName != "")
            {
                labelPatientInformation.Text = LocalizedExtension.ProvideValue("PatientName") + ": " + App.SelectedTooth.PatientName;
            }
            else
            {
                labelPatientInformation.IsVisible = false;
            }
            if (App.SelectedTooth.Color != null && App.SelectedTooth.Color != "")
            {
                labelToothColor.Text = LocalizedExtension.ProvideValue("ToothColor") + ": " + App.SelectedTooth.Color;
            }
            else
            {
                labelToothColor.IsVisible = false;
            }
            if (App.SelectedTooth.PatientPicture != null)
            {
                // The byte array is captured by the lambda, so each time the source is opened it
                // gets a new stream from the start.
                byte[] picture = App.SelectedTooth.PatientPicture;
                imagePatient.Source = ImageSource.FromStream(() => new MemoryStream(picture));
            }


            // Cancel is always wired. The phone and mail buttons get a handler only when they stay
            // enabled.
            buttonOrderCancel.ButtonTouched += ButtonOrderCancel_ButtonTouched;
            // Short-circuiting matters here: the Properties indexer is read only after ContainsKey
            // succeeds, and PhoneAvailable is asked only about a non-empty recipient.
            if (!Application.Current.Properties.ContainsKey("phoneRecipient") || Application.Current.Properties["phoneRecipient"] as string == "" || DependencyService.Get<IPhone>().PhoneAvailable(Application.Current.Properties["phoneRecipient"] as string)==false)
            {
                buttonOrderByPhone.Disable();
            }else
            {
                buttonOrderByPhone.ButtonTouched += ButtonOrderByPhone_ButtonTouched;
            }
            // Mail needs a stored recipient and a platform able to send mail. Unlike the phone
            // check, MailAvailable is not given the address.
            if (!Application.Current.Properties.ContainsKey("mailRecipient") || Application.Current.Properties["mailRecipient"] as string == "" || DependencyService.Get<IMail>().MailAvailable() == false)
            {
                buttonOrderByMail.Disable();
            }else
            {
                buttonOrderByMail.ButtonTouched += ButtonOrderByMail_ButtonTouched;
            }
        }

        private void ButtonOrderByPhone_ButtonTouched(EventArgs e)
        {
            // Removing before adding keeps a single subscription on the shared IPhone service even
            // after repeated taps, so one call raises one dialog.
            DependencyService.Get<IPhone>().PhoneCalled -= Handle_PhoneCalled;
            DependencyService.Get<IPhone>().PhoneCalled += Handle_PhoneCalled;
            // The recipient was checked in the constructor, which is the only place this handler
            // is attached.
            DependencyService.Get<IPhone>().Call(Application.Current.Properties["phoneRecipient"] as string);
        }
		/// <summary>
		/// Raised by the IPhone service after a call. It is async void because it is an event
		/// handler that awaits the dialog.
		/// </summary>
		async void Handle_PhoneCalled(object sender, EventArgs e)
		{
            // Answered once, the handler lets go of the shared service, so a page popped later
            // is neither kept nor asked again.
            DependencyService.Get<IPhone>().PhoneCalled -= Handle_PhoneCalled;
            bool answer = await DisplayAlert(LocalizedExtension.ProvideValue("OrderByPhone"), LocalizedExtension.ProvideValue("OrderFinishedReset"), LocalizedExtension.ProvideValue("Yes"), LocalizedExtension.ProvideValue("No"));
            // Yes resets the order; No leaves the page as it is, so the order can still be sent
            // another way.
            if (answer)
            {
                Cancel();
            }
        }

        private void ButtonOrderByMail_ButtonTouched(EventArgs e)
        {
            // The mail lists the same product lines in the same order as the screen, but with the
            // short "Upper" and "Lower" keys instead of "UpperJaw" and "LowerJaw".
            string subject = LocalizedExtension.ProvideValue("MailSubject");
            string text = "";

            text= LocalizedExtension.ProvideValue("MailBodyText") + ":\n";
            if (App.SelectedTooth.UpperJaw != null && App.SelectedTooth.UpperJaw != "")
            {
                text = text + "PhysioStar NFC+ " + App.SelectedTooth.UpperJaw + " " + LocalizedExtension.ProvideValue("Upper") + "\n";

            }
            if (App.SelectedTooth.LowerJaw != null && App.SelectedTooth.LowerJaw != "")
            {
                text = text + "PhysioStar NFC+ " + App.SelectedTooth.LowerJaw + " " + LocalizedExtension.ProvideValue("Lower") + "\n";
            }
            if (App.SelectedTooth.CondyloformUpper != null && App.SelectedTooth.CondyloformUpper != "")
            {
                text = text + "Condyloform II NFC+ " + App.SelectedTooth.CondyloformUpper + " " + LocalizedExtension.ProvideValue("Upper") + "\n";

            }
            if (App.SelectedTooth.CondyloformLower != null && App.SelectedTooth.CondyloformLower != "")
            {
                text = text + "Condyloform II NFC+ " + App.SelectedTooth.CondyloformLower + " " + LocalizedExtension.ProvideValue("Lower") + "\n";
            }
            if (App.SelectedTooth.BonarticUpper != null && App.SelectedTooth.BonarticUpper != "")
            {
                text = text + "Bonartic II NFC+ " + App.SelectedTooth.BonarticUpper + " " + LocalizedExtension.ProvideValue("Upper") + "\n";

            }
            if (App.SelectedTooth.BonarticLower != null && App.SelectedTooth.BonarticLower != "")
            {
                text = text + "Bonartic II NFC+ " + App.SelectedTooth.BonarticLower + " " + LocalizedExtension.ProvideValue("Lower") + "\n";
            }
            // Unlike the screen labels, the color line is written even when no color is set,
            // leaving nothing after the colon. The alinasal width line is likewise always written.
            text += "\n";
            text = text + LocalizedExtension.ProvideValue("MailBodyColor") + ": " + App.SelectedTooth.Color + "\n";
            if (App.SelectedTooth.PatientName != null && App.SelectedTooth.PatientName != "")
            {
                text = text + LocalizedExtension.ProvideValue("MailBodyPatientName") + ": " + App.SelectedTooth.PatientName + "\n";
            }
            text = text + LocalizedExtension.ProvideValue("MailBodyAlinasalWidth") + ": " + App.SelectedTooth.AlinasalWidth + "\n";
            
			text += "\n";
            // The customer-data heading is written only when at least one line below it will be.
            // Each clause mirrors one of the following checks, including the rule that zip and
            // city print only together.
            if ( (Application.Current.Properties.ContainsKey("name") && Application.Current.Properties["name"] as string != "") ||
                 (Application.Current.Properties.ContainsKey("contactPerson") && Application.Current.Properties["contactPerson"] as string != "") ||
                 (Application.Current.Properties.ContainsKey("street") && Application.Current.Properties["street"] as string != "") ||
                 (Application.Current.Properties.ContainsKey("zip") && Application.Current.Properties["zip"] as string != "" && (Application.Current.Properties.ContainsKey("city") && Application.Current.Properties["city"] as string != "")) ||
                 (Application.Current.Properties.ContainsKey("phone") && Application.Current.Properties["phone"] as string != "") )
            {
                text = text + LocalizedExtension.ProvideValue("MailBodyMyCustomerData") + ":\n";
			}
            if (Application.Current.Properties.ContainsKey("name") && Application.Current.Properties["name"] as string!="")
            {
                text = text + (Application.Current.Properties["name"] as string) + "\n";
            }
			if (Application.Current.Properties.ContainsKey("contactPerson") && Application.Current.Properties["contactPerson"] as string != "")
			{
				text = text + (Application.Current.Properties["contactPerson"] as string) + "\n";
			}
            if (Application.Current.Properties.ContainsKey("street") && Application.Current.Properties["street"] as string != "")
            {
                text = text + (Application.Current.Properties["street"] as string) + "\n";
            }
			// Zip and city share one line and are both skipped unless both are set.
			if (Application.Current.Properties.ContainsKey("zip") && Application.Current.Properties["zip"] as string!="" && (Application.Current.Properties.ContainsKey("city") && Application.Current.Properties["city"] as string!=""))
			{
                text = text + (Application.Current.Properties["zip"] as string) + " " + Application.Current.Properties["city"] + "\n";
            }
			if (Application.Current.Properties.ContainsKey("phone") && Application.Current.Properties["phone"] as string!="")
			{
                text = text + LocalizedExtension.ProvideValue("MailBodyPhone") + ": " + Application.Current.Properties["phone"] + "\n";
            }
            // The customer id gets its own block, set off by a blank line.
            if (Application.Current.Properties.ContainsKey("customerId") && Application.Current.Properties["customerId"] as string != "")
            {
                text += "\n";
                text = text + LocalizedExtension.ProvideValue("MailBodyMyLorsazaCustomerId")+":\n";
                text = text + (Application.Current.Properties["customerId"] as string) + "\n";
            }
            text += "\n";
            text = text + LocalizedExtension.ProvideValue("MailBodyKindRegards") + "\n";
            
            
			// The stored name, if any, also signs the mail under the closing greeting.
			if (Application.Current.Properties.ContainsKey("name") && Application.Current.Properties["name"] as string!="")
			{
                text = text + (Application.Current.Properties["name"] as string) + "\n";
            }


           

            // Same remove-then-add pattern as the phone handler, so one send raises one result
            // dialog; the handler lets go again once it has run.
            DependencyService.Get<IMail>().MailSent -= Handle_MailSent;
            DependencyService.Get<IMail>().MailSent += Handle_MailSent;
            // A stored patient picture goes out as the attachment; otherwise null is passed in its
            // place.
            if (App.SelectedTooth.PatientPicture != null)
            {
                DependencyService.Get<IMail>().Mail((Application.Current.Properties["mailRecipient"] as string), subject, text,App.SelectedTooth.PatientPicture);
            }else
            {
                DependencyService.Get<IMail>().Mail((Application.Current.Properties["mailRecipient"] as string), subject, text,null);
            }
        }

        /// <summary>
        /// Runs once per send because it unsubscribes first. A successful send offers the reset,
        /// while a failed send only reports the failure and keeps the order on screen.
        /// </summary>
        async void Handle_MailSent(object sender, MailEventArgs e)
        {
            DependencyService.Get<IMail>().MailSent -= Handle_MailSent;
            if (e.StatusSentMail == true)
            {
                bool answer = await DisplayAlert(LocalizedExtension.ProvideValue("OrderByMail"), LocalizedExtension.ProvideValue("OrderFinishedReset"), LocalizedExtension.ProvideValue("Yes"), LocalizedExtension.ProvideValue("No"));
                if (answer)
                {
                    Cancel();
                }
            }else
            {
                await DisplayAlert(LocalizedExtension.ProvideValue("OrderByMail"), LocalizedExtension.ProvideValue("OrderNotSent"), LocalizedExtension.ProvideValue("Ok"));
            }
        }

        /// <summary>
        /// Clears App.SelectedTooth before leaving so the finished order is dropped, then pops to
        /// the root page without animation. It is async void, so callers go on without waiting for
        /// the pop.
        /// </summary>
        async void Cancel()
		{
            App.SelectedTooth = null;
            await Navigation.PopToRootAsync(false);
        }

        /// <summary>
        /// Cancelling asks for confirmation first, and only Yes drops the order.
        /// </summary>
        async void ButtonOrderCancel_ButtonTouched(EventArgs e)
        {
            bool answer = await DisplayAlert(LocalizedExtension.ProvideValue("OrderCancel"), LocalizedExtension.ProvideValue("OrderCancelText"), LocalizedExtension.ProvideValue("Yes"), LocalizedExtension.ProvideValue("No"));
            if (answer)
            {
                Cancel();
            }
        }
    }
}
