/*
 * Third tick step, for the Bonartic upper and lower shapes, built the same way as Suitable2Page
 * but using entry 2 of FormsHelper.Suitable for the tooth number. Ticks write that value, or ""
 * when unticked, into BonarticUpper and BonarticLower on App.SelectedTooth. Forward leads to
 * PatientPage with no selection required.
 */
using System;
using Xamarin.Forms;

namespace ToothScout
{
	public partial class Suitable3Page : ContentPage
	{

		/// <summary>
		/// Passed on to PatientPage, which hands it to OrderPage.
		/// </summary>
		private ToothScoutPage master;

		public Suitable3Page(ToothScoutPage master)
		{
			this.master = master;
			InitializeComponent();

			var forwardAction = new ToolbarItem(Localized.LocalizedExtension.ProvideValue("Forward"), "forward.png", HandleForwardAction);

			ToolbarItems.Add(forwardAction);
            // A single recognizer is shared by both tick images.
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += TapJaw_Tapped;
            imageCheckUpper.GestureRecognizers.Add(tapGestureRecognizer);
            imageCheckLower.GestureRecognizers.Add(tapGestureRecognizer);
		}
        protected override void OnAppearing()
        {
            base.OnAppearing();
            
            // Null and "" both show as unticked; the state is rebuilt from the tooth on every
            // appearance.
            if (App.SelectedTooth.BonarticUpper != null && App.SelectedTooth.BonarticUpper != "")
            {
                imageCheckUpper.Source = ImageSource.FromFile("checked.jpg");
                imageCheckUpper.StyleId = "checked";
            }
            else
            {
                imageCheckUpper.Source = ImageSource.FromFile("unchecked.jpg");
                imageCheckUpper.StyleId = "unchecked";
            }
            if (App.SelectedTooth.BonarticLower != null && App.SelectedTooth.BonarticLower != "")
            {
                imageCheckLower.Source = ImageSource.FromFile("checked.jpg");
                imageCheckLower.StyleId = "checked";
            }
            else
            {
                imageCheckLower.Source = ImageSource.FromFile("unchecked.jpg");
                imageCheckLower.StyleId = "unchecked";
            }
            // For tooth number N the file is "t" + Suitable[N][2] + "s.jpg", the same lookup the
            // tap handler stores.
            imageBonarticUpperLower.Source = ImageSource.FromFile("t" + FormsHelper.Suitable[App.SelectedTooth.Number][2] + "s.jpg");
        }
		void TapJaw_Tapped(object sender, System.EventArgs e)
		{
            // Toggles the tapped tick; ClassId "upper" selects the upper field, anything else the
            // lower.
            if (((Image)sender).StyleId == "checked")
            {
                ((Image)sender).Source = ImageSource.FromFile("unchecked.jpg");
                if (((Image)sender).ClassId == "upper")
                {
                    App.SelectedTooth.BonarticUpper = "";
                }
                else
                {
                    App.SelectedTooth.BonarticLower = "";
                }
				((Image)sender).StyleId = "unchecked";
            }
            else
            {
                ((Image)sender).Source = ImageSource.FromFile("checked.jpg");
                if (((Image)sender).ClassId == "upper")
                {
                    // Upper and lower store the same entry; only the field differs.
                    App.SelectedTooth.BonarticUpper = FormsHelper.Suitable[App.SelectedTooth.Number][2];
                }
                else
                {
                    App.SelectedTooth.BonarticLower = FormsHelper.Suitable[App.SelectedTooth.Number][2];
                }
				((Image)sender).StyleId = "checked";
            }
		}

		/// <summary>
		/// No check here, so PatientPage may be reached with both Bonartic fields empty.
		/// </summary>
		void HandleForwardAction()
		{
			var pagePatient = new PatientPage(master);
			this.Navigation.PushAsync(pagePatient, false);
		}
	}
}
