using Xamarin.Forms;

namespace ToothScout
{
    /// <summary>
    /// Shows the app's information text.
    /// </summary>
    public partial class InfoPage : ContentPage
    {
        public InfoPage()
        {
            InitializeComponent();
        }
    }
}
