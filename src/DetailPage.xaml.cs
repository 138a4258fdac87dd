/*
 * Shows the tooth held in App.SelectedTooth as an image, a color picker and a web view with that
 * tooth's HTML fragment. Picking a color writes it straight into App.SelectedTooth.Color. The
 * Forward toolbar action pushes Suitable1Page and passes the same master along.
 */
using System;
using Xamarin.Forms;

namespace ToothScout
{
    public partial class DetailPage : ContentPage
    {
        ToothScoutPage master;
        

        public DetailPage(ToothScoutPage master)
        {
            this.master = master;
            InitializeComponent();

            ToolbarItem forwardAction = new ToolbarItem(Localized.LocalizedExtension.ProvideValue("Forward"), "forward.png", HandleForwardAction, 0, 0);
            ToolbarItems.Add(forwardAction);

            // Tooth
            imageTooth.Source = ImageSource.FromFile("t"+App.SelectedTooth.Number + "m.jpg");

            // Colors
            foreach (var c in FormsHelper.Colors)
            {
                pickerColor.Items.Add(c);
            }
            // Index 0 is set before the handler is attached, so this default selection does not
            // write to the tooth.
            pickerColor.SelectedIndex = 0;
            pickerColor.SelectedIndexChanged += PickerColor_SelectedIndexChanged;

            // A missing or empty color is set to the first list entry, which matches the picker's
            // index 0. A stored color is selected instead, which fires the handler and writes the
            // same value back.
            if (App.SelectedTooth.Color == null || App.SelectedTooth.Color == "")
            {
                App.SelectedTooth.Color = FormsHelper.Colors[0];
            }
            else
            {
                pickerColor.SelectedItem = App.SelectedTooth.Color;
            }

            // WebView
            HtmlWebViewSource htmlSource = new HtmlWebViewSource();
            htmlSource.BaseUrl = DependencyService.Get<IBaseUrl>().Get();
            string template = DependencyService.Get<IReadFile>().Read("template.html");
            // The name of the file to read is itself localized, so each language can supply its
            // own teeth markup.
            string htmlteeth = DependencyService.Get<IReadFile>().Read(Localized.LocalizedExtension.ProvideValue("HtmlPhysioStar"));

            // For tooth number "21" the fragment marked ###21### is taken from htmlteeth and put
            // into the template.
            string htmlTooth = FormsHelper.GetHtmlTooth(template, htmlteeth, App.SelectedTooth.Number);
            htmlSource.Html = htmlTooth;
            webviewTooth.Source = htmlSource;
        }

        void PickerColor_SelectedIndexChanged(object sender, EventArgs e)
        {
            App.SelectedTooth.Color = ((Picker)sender).SelectedItem.ToString();
        }


        void HandleForwardAction()
        {
            Suitable1Page suitablePage = new Suitable1Page(this.master);
            Navigation.PushAsync(suitablePage, false);
        }
    }
}
