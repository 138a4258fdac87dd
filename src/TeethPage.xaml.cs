/*
 * Turns the horizontal scroll position of an image strip into a millimetre reading shown as the
 * page title. Layout fixes the pixel scale and offset that the scroll handler reuses, and the tap
 * handlers open a zoom page or record the tooth with the current title before opening the detail
 * page.
 */
using Xamarin.Forms;
using ToothScout.Controls;

namespace ToothScout
{
    public partial class TeethPage : ContentPage
    {
        ZoomPage pageZoom;
        DetailPage pageDetail;
        ToothScoutPage master;
        double start = 25.0;
        double startValue = 33.0;
        double mmInPixel;
        double offsetMm;
        double offsetPixel;
        bool viewLoaded = false;

        /// <summary>
        /// True until the owning page sets it false on returning here; after that, layout only
        /// resets the vertical scroll and keeps ScrollX.
        /// </summary>
        public bool Init { get; set; }

        public TeethPage(ToothScoutPage master)
        {
            this.master = master;
            InitializeComponent();
            this.Title = "";
            scrollPusher.Scrolled += ScrollPusher_Scrolled;
            Init = true;
            BindingContext = this;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }


        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            if (!Init)
            {
                scrollPusher.ScrollToAsync(scrollPusher.ScrollX, 0, false);
            }
            else
            {
                mmInPixel = (imagePusher2.Width + imagePusher3.Width + imagePusher4.Width) / 27.1;
                offsetMm = (imagePusher1.Width + imagePusherSpacer.Width - rl1.Width/2) / mmInPixel;
                offsetPixel = imagePusherSpacer.Width + imagePusher1.Width;

                // When every width is still zero before layout, offsetMm is NaN, this test fails
                // and no scroll is made.
                if (offsetMm > 0)
                {
                    scrollPusher.ScrollToAsync((offsetPixel + (startValue - start) * mmInPixel) - rl1.Width/2, 0, true);
                }
            }
        }

        void ScrollPusher_Scrolled(object sender, ScrolledEventArgs e)
        {
            // This inverts the scroll target above: at that position ScrollX is offsetPixel -
            // rl1.Width/2 + 8 * mmInPixel, which gives 25 + 8 = 33.
            double value = start + e.ScrollX / mmInPixel - offsetMm;
            // Formats to two decimals with a comma, then drops the last digit, so 33.00 becomes
            // 33,0.
            string newValue = value.ToString("N2").Replace('.', ',');
            Title = newValue.Substring(0, newValue.Length-1);
        }
        void Handle_ZoomTouched(ToothEventArgs e)
        {
            pageZoom = new ZoomPage(e.Number);
            Navigation.PushAsync(pageZoom, false);
        }

        void Handle_SelectTouched(ToothEventArgs e)
        {
            App.SelectedTooth = new SelectedTooth();
            App.SelectedTooth.Number = e.Number;
            // Title holds the reading at the moment of the tap.
            App.SelectedTooth.AlinasalWidth = Title;
            pageDetail = new DetailPage(master);
            Navigation.PushAsync(pageDetail, false);
        }
    }
}
