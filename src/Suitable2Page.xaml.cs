/*
 * Second tick step, for the Condyloform upper and lower shapes of App.SelectedTooth. It uses the
 * same StyleId and ClassId tick scheme as Suitable1Page. Both ticks store the same value, entry 1
 * of FormsHelper.Suitable for the tooth number, and a single image shows it. Nothing is prefilled
 * and no choice is needed before moving on to Suitable3Page.
 */
using System;
using Xamarin.Forms;

namespace ToothScout
{
	public partial class Suitable2Page : ContentPage
	{

		/// <summary>
		/// Not used here except to pass on to Suitable3Page.
		/// </summary>
		private ToothScoutPage master;

		public Suitable2Page(ToothScoutPage master)
		{
			this.master = master;
			InitializeComponent();

			var forwardAction = new ToolbarItem(Localized.LocalizedExtension.ProvideValue("Forward"), "forward.png", HandleForwardAction);

			ToolbarItems.Add(forwardAction);
            // One recognizer handles both tick images; the sender identifies which was tapped.
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += TapJaw_Tapped;
            imageCheckUpper.GestureRecognizers.Add(tapGestureRecognizer);
            imageCheckLower.GestureRecognizers.Add(tapGestureRecognizer);
		}
        protected override void OnAppearing()
        {
            base.OnAppearing();
            
            // Read afresh on each appearance so that returning from a later page shows the stored
            // choice.
            if (App.SelectedTooth.CondyloformUpper != null && App.SelectedTooth.CondyloformUpper != "")
            {
                imageCheckUpper.Source = ImageSource.FromFile("checked.jpg");
                imageCheckUpper.StyleId = "checked";
            }
            else
            {
                imageCheckUpper.Source = ImageSource.FromFile("unchecked.jpg");
                imageCheckUpper.StyleId = "unchecked";
            }
            if (App.SelectedTooth.CondyloformLower != null && App.SelectedTooth.CondyloformLower != "")
            {
                imageCheckLower.Source = ImageSource.FromFile("checked.jpg");
                imageCheckLower.StyleId = "checked";
            }
            else
            {
                imageCheckLower.Source = ImageSource.FromFile("unchecked.jpg");
                imageCheckLower.StyleId = "unchecked";
            }
			// Entry 1 of the Suitable lookup names the one image shown for both ticks.
			imageCondyloformUpperLower.Source = ImageSource.FromFile("t" + FormsHelper.Suitable[App.SelectedTooth.Number][1] + "s.jpg");
        }

        void TapJaw_Tapped(object sender, System.EventArgs e)
		{
            // StyleId holds the current tick state; ClassId "upper" picks the upper field,
            // anything else the lower.
            if (((Image)sender).StyleId == "checked")
            {
                ((Image)sender).Source = ImageSource.FromFile("unchecked.jpg");
                if (((Image)sender).ClassId == "upper")
                {
                    // Unticking stores "", which OnAppearing treats the same as null.
                    App.SelectedTooth.CondyloformUpper = "";
                }
                else
                {
                    App.SelectedTooth.CondyloformLower = "";
                }
				((Image)sender).StyleId = "unchecked";
            }
            else
            {
                ((Image)sender).Source = ImageSource.FromFile("checked.jpg");
                if (((Image)sender).ClassId == "upper")
                {
                    // Upper and lower receive the same value; only the field written differs.
                    App.SelectedTooth.CondyloformUpper = FormsHelper.Suitable[App.SelectedTooth.Number][1];
                }
                else
                {
                    App.SelectedTooth.CondyloformLower = FormsHelper.Suitable[App.SelectedTooth.Number][1];
                }
				((Image)sender).StyleId = "checked";
            }
		}

		/// <summary>
		/// Moves on without any check, so both Condyloform fields may be empty here.
		/// </summary>
		void HandleForwardAction()
		{
			var pageSuitable3 = new Suitable3Page(master);
			this.Navigation.PushAsync(pageSuitable3, false);
		}
    }
}
