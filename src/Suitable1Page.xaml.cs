/*
 * First of three steps where the user ticks which suitable upper and lower tooth shapes go with
 * App.SelectedTooth. Each tick image keeps its state in StyleId ("checked" or "unchecked") and
 * mirrors it into a string field on the tooth, where null or "" means not chosen. OnAppearing
 * redraws both ticks from the tooth each time the page shows, so the view matches the data after
 * navigating back. Forward goes on to Suitable2Page only when at least one shape is chosen.
 */
using System;
using Xamarin.Forms;

namespace ToothScout
{
	public partial class Suitable1Page : ContentPage
	{

		/// <summary>
		/// Not used on this page except to pass on to the next one.
		/// </summary>
		private ToothScoutPage master;

		public Suitable1Page(ToothScoutPage master)
		{
			this.master = master;
			InitializeComponent();

			var forwardAction = new ToolbarItem(Localized.LocalizedExtension.ProvideValue("Forward"), "forward.png", HandleForwardAction);

			ToolbarItems.Add(forwardAction);
            // One recognizer serves both tick images; the handler tells them apart by the sender.
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += TapJaw_Tapped;
            imageCheckUpper.GestureRecognizers.Add(tapGestureRecognizer);
            imageCheckLower.GestureRecognizers.Add(tapGestureRecognizer);

            //prefill upperjaw
            if (App.SelectedTooth.UpperJaw == null)
            {
                // Only null triggers this prefill: if the user unticked the upper shape earlier
                // (stored as ""), a new page keeps it unticked.
                App.SelectedTooth.UpperJaw = App.SelectedTooth.Number;
            }
		}
        protected override void OnAppearing()
        {
            base.OnAppearing();
            
            if (App.SelectedTooth.UpperJaw != null && App.SelectedTooth.UpperJaw != "")
            {
                imageCheckUpper.Source = ImageSource.FromFile("checked.jpg");
                imageCheckUpper.StyleId = "checked";
            }
            else
            {
                imageCheckUpper.Source = ImageSource.FromFile("unchecked.jpg");
                imageCheckUpper.StyleId = "unchecked";
            }
            if (App.SelectedTooth.LowerJaw != null && App.SelectedTooth.LowerJaw != "")
            {
                imageCheckLower.Source = ImageSource.FromFile("checked.jpg");
                imageCheckLower.StyleId = "checked";
            }
            else
            {
                imageCheckLower.Source = ImageSource.FromFile("unchecked.jpg");
                imageCheckLower.StyleId = "unchecked";
            }
            // The upper image is named after the tooth number itself, so number "11" gives
            // "t11s.jpg"; the lower image uses entry 0 of FormsHelper.Suitable for that number.
            imageUpperJaw.Source = ImageSource.FromFile("t" + App.SelectedTooth.Number + "s.jpg");
            imageLowerJaw.Source = ImageSource.FromFile("t" + FormsHelper.Suitable[App.SelectedTooth.Number][0] + "s.jpg");
        }
        void TapJaw_Tapped(object sender, System.EventArgs e)
		{
            // StyleId is the state flag set by OnAppearing and by this handler; ClassId "upper"
            // selects the upper field and any other value the lower one.
            if (((Image)sender).StyleId == "checked")
            {
                ((Image)sender).Source = ImageSource.FromFile("unchecked.jpg");
                if (((Image)sender).ClassId == "upper")
                {
                    // Unticking stores "" rather than null, which stops the constructor prefill on
                    // a later visit.
                    App.SelectedTooth.UpperJaw = "";
                }
                else
                {
                    App.SelectedTooth.LowerJaw = "";
                }
				((Image)sender).StyleId = "unchecked";
            }
            else
            {
                ((Image)sender).Source = ImageSource.FromFile("checked.jpg");
                if (((Image)sender).ClassId == "upper")
                {
                    App.SelectedTooth.UpperJaw = App.SelectedTooth.Number;
                }
                else
                {
                    // Same lookup as the lower image in OnAppearing, so the stored value names the
                    // shape shown.
                    App.SelectedTooth.LowerJaw = FormsHelper.Suitable[App.SelectedTooth.Number][0];
                }
				((Image)sender).StyleId = "checked";
            }
		}
        void HandleForwardAction()
		{
			// Null or "" in both fields counts as nothing chosen; an alert is shown and the page
			// stays.
			if ((App.SelectedTooth.UpperJaw == null || App.SelectedTooth.UpperJaw == "") && (App.SelectedTooth.LowerJaw == null || App.SelectedTooth.LowerJaw == "")) {
                DisplayAlert(Localized.LocalizedExtension.ProvideValue("SuitableToothshapes"), Localized.LocalizedExtension.ProvideValue("AtLeastOneToothshape"), Localized.LocalizedExtension.ProvideValue("Ok"));
                return;
			}

			var pageSuitable2 = new Suitable2Page(master);
			this.Navigation.PushAsync(pageSuitable2, false);
		}
	}
}
