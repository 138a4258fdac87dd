/*
 * Lets the user attach a patient name and an optional picture to App.SelectedTooth, then go on to
 * ordering. The constructor wires the handlers and sets button availability from the
 * IPicturePicker service. It then fills the controls from values already stored on the tooth, so a
 * new page shows earlier input. Name edits and picture picks write straight into
 * App.SelectedTooth. The Order toolbar item pushes an OrderPage with the same master.
 */
using System;
using System.IO;
using Xamarin.Forms;

namespace ToothScout
{
	public partial class PatientPage : ContentPage
	{

		/// <summary>
		/// Used here only to hand on to OrderPage.
		/// </summary>
		private ToothScoutPage master;

		public PatientPage(ToothScoutPage master)
		{
			this.master = master;
			InitializeComponent();

			var orderAction = new ToolbarItem(Localized.LocalizedExtension.ProvideValue("Order"), "cart.png", HandleOrderAction);

			ToolbarItems.Add(orderAction);
			buttonChoosePatientPicture.Clicked += ButtonChoosePatientPicture_Clicked;
			buttonTakePatientPicture.Clicked += ButtonTakePatientPicture_Clicked;
			buttonDeletePatientPicture.Clicked += ButtonDeletePatientPicture_Clicked;
			entryPatientName.TextChanged += EntryPatientName_TextChanged;

			InitButtons();

			// Requires App.SelectedTooth to be set before the page is built.
			if (App.SelectedTooth.PatientPicture != null)
			{
				byte[] picture = App.SelectedTooth.PatientPicture;
				// The factory makes a new MemoryStream over the stored byte array each time the
				// image loads, so the bytes can be read again.
				imagePatientPicture.Source = ImageSource.FromStream(() => new MemoryStream(picture));
				buttonDeletePatientPicture.IsEnabled = true;
			}
			else {
				ResetPatientPicture();
			}
			// A null or empty name leaves the entry text untouched.
			if (App.SelectedTooth.PatientName != null && App.SelectedTooth.PatientName != "")
			{
				entryPatientName.Text = App.SelectedTooth.PatientName;
			}
		}
		void InitButtons()
		{
			// The take-picture button is checked with true and the choose button with false, the
			// same flag each handler passes to GetImageStreamAsync.
			if (!DependencyService.Get<IPicturePicker>().IsSourceTypeAvailable(true))
			{
				buttonTakePatientPicture.IsEnabled = false;
			}
			if (!DependencyService.Get<IPicturePicker>().IsSourceTypeAvailable(false))
			{
				buttonChoosePatientPicture.IsEnabled = false;
			}
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
		}

		void EntryPatientName_TextChanged(object sender, TextChangedEventArgs e)
		{
			App.SelectedTooth.PatientName = ((Entry)sender).Text;
		}

		async void ButtonChoosePatientPicture_Clicked(object sender, EventArgs e)
		{
			// Disabled while the picker is open so a second tap cannot start another pick;
			// re-enabled at the end whether or not a picture came back.
			buttonChoosePatientPicture.IsEnabled = false;

			System.IO.Stream stream = await DependencyService.Get<IPicturePicker>().GetImageStreamAsync(false);

			// With a null stream nothing is stored and any earlier picture stays.
			if (stream != null)
			{
				MemoryStream memoryStream = new MemoryStream();
				stream.CopyTo(memoryStream);
				// The stream was read to its end by CopyTo and is closed; the image loads from the
				// copied bytes.
				stream.Dispose();
				App.SelectedTooth.PatientPicture = memoryStream.ToArray();
				imagePatientPicture.Source = ImageSource.FromStream(() => new MemoryStream(memoryStream.ToArray()));
				buttonDeletePatientPicture.IsEnabled = true;
			}

			buttonChoosePatientPicture.IsEnabled = true;
		}

		async void ButtonTakePatientPicture_Clicked(object sender, EventArgs e)
		{
			buttonTakePatientPicture.IsEnabled = false;

			System.IO.Stream stream = await DependencyService.Get<IPicturePicker>().GetImageStreamAsync(true);

			// Same copy handling as for a chosen picture, since the camera also returns
			// a stream.
			if (stream != null)
			{
				MemoryStream memoryStream = new MemoryStream();
				stream.CopyTo(memoryStream);
				stream.Dispose();
				App.SelectedTooth.PatientPicture = memoryStream.ToArray();
				imagePatientPicture.Source = ImageSource.FromStream(() => new MemoryStream(memoryStream.ToArray()));
				buttonDeletePatientPicture.IsEnabled = true;
			}

			buttonTakePatientPicture.IsEnabled = true;
		}

		void ButtonDeletePatientPicture_Clicked(object sender, EventArgs e)
		{
			// The delete button is turned off because there is no picture left to remove.
			ResetPatientPicture();
			buttonDeletePatientPicture.IsEnabled = false;
		}

		/// <summary>
		/// Puts back the placeholder image and clears the stored bytes; used both by delete and for
		/// a tooth that has no picture yet.
		/// </summary>
		private void ResetPatientPicture() {
			imagePatientPicture.Source = ImageSource.FromFile("patient.jpg");
			App.SelectedTooth.PatientPicture = null;
		}
        void HandleOrderAction()
        {
			var pageOrder = new OrderPage(master);
			this.Navigation.PushAsync(pageOrder, false);
        }
    }
}
