/*
 * A reusable button control built on a StackLayout that shows a label and an icon image. Clicks on
 * the inner button and taps on the layout both go through handlers that raise ButtonTouched with
 * the original EventArgs. Setting Icon reads the image file, scales it to a tenth of the screen
 * height and displays it.
 */
using System;
using System.IO;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ToothScout.Controls
{
	public partial class ControlImageButton : StackLayout
    {
        public delegate void ImageButtonEventHandler(EventArgs e);
        public event ImageButtonEventHandler ButtonTouched;

        public void Disable()
        {
            // Removing every gesture recognizer stops the layout from reacting to taps, and the
            // whole control is then hidden.
            GestureRecognizers.Clear();
            IsVisible = false;
        }


        public string Text
        {
            get
            {
                return labelText.Text;
            }
            set
            {
                labelText.Text = value;
            }
        }
        public string Icon
        {
            set
            {

                int[] CurrentScreenSize = DependencyService.Get<IDensity>().GetScreenSize();
                int height= CurrentScreenSize[1];
                // The second element of the size array is used as the screen height, and integer
                // division takes a tenth of it, so 1080 becomes 108.
                height = height / 10;

                var ResizedIcon = ImageResizer.ResizeImage(DependencyService.Get<IFileHandler>().ReadFile(value), 0, height, "jpg");

               // The lambda wraps the same resized byte array in a new MemoryStream each time the
               // image source asks for a stream.
               imageIcon.Source =  ImageSource.FromStream(() => new MemoryStream(ResizedIcon));
            }
        }

        public ControlImageButton()
        {
            InitializeComponent();

            button1.Clicked += Button1_Clicked;
        }


        void Button1_Clicked(object sender, EventArgs e)
        {
            // Trigger ButtonTouched event
            ButtonTouched?.Invoke(e);

        }


        private void Gr_Tapped(object sender, EventArgs e)
        {
            // Trigger ButtonTouched event
            ButtonTouched?.Invoke(e);
        }
    }
}
