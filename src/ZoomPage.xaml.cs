/*
 * Shows a tooth image with its number and closes itself when rl1 is tapped anywhere.
 */
using System;

using Xamarin.Forms;

namespace ToothScout
{
    public partial class ZoomPage : ContentPage
    {
        public ZoomPage()
        {
            InitializeComponent();
            TapGestureRecognizer gr = new TapGestureRecognizer();
            gr.Tapped += Gr_Tapped;
            rl1.GestureRecognizers.Add(gr);
        }

        /// <summary>
        /// This chains to the parameterless constructor so the tap recognizer is installed first.
        /// Number "21" loads t21.jpg, not the "t21m.jpg" variant that DetailPage uses.
        /// </summary>
        public ZoomPage(string number) : this()
        {
            imageTooth.Source = ImageSource.FromFile("t"+number+".jpg");
            labelTooth.Text = number;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        private void Gr_Tapped(object sender, EventArgs e)
        {
            // Pops without animation, returning to the page that pushed this one.
            Navigation.PopAsync(false);
        }

    }
}
