/*
 * Side menu with three entries, each switching the detail area to its own NavigationPage. Each
 * detail page is built on first use and kept, so later taps reuse it. A switch highlights the
 * chosen label with FormsHelper.ColorActive, resets the other two and closes the menu. Returning
 * to the teeth page clears its Init flag so it keeps its scroll position.
 */
using Xamarin.Forms;
using ToothScout.Controls;

namespace ToothScout
{
    public partial class ToothScoutPage : MasterDetailPage
    {
        NavigationPage detailPageChoice;
        NavigationPage detailPageConfig;
        NavigationPage detailPageInfo;
        TeethPage teethPage;

        public ToothScoutPage()
        {
            InitializeComponent();

            labelChoice.TextColor = FormsHelper.ColorActive;

            // Gesture recognizer for label and image
            TapGestureRecognizer grChoice = new TapGestureRecognizer();
            grChoice.Tapped -= GrChoice_Tapped;
            grChoice.Tapped += GrChoice_Tapped;
            // Clearing first leaves exactly one tap recognizer on each layout.
            rlChoice.GestureRecognizers.Clear();
            rlChoice.GestureRecognizers.Add(grChoice);

            TapGestureRecognizer grConfig = new TapGestureRecognizer();
            grConfig.Tapped -= GrConfig_Tapped;
            grConfig.Tapped += GrConfig_Tapped;
            rlConfig.GestureRecognizers.Clear();
            rlConfig.GestureRecognizers.Add(grConfig);

            TapGestureRecognizer grInfo = new TapGestureRecognizer();
            grInfo.Tapped -= GrInfo_Tapped;
            grInfo.Tapped += GrInfo_Tapped;
            rlInfo.GestureRecognizers.Clear();
            rlInfo.GestureRecognizers.Add(grInfo);

            // Builds the teeth page and makes it the first detail.
            SetHome();
        }

        protected override void OnAppearing()
        {
            // The platform implementation, resolved through DependencyService, hides the status
            // bar each time the page appears.
            DependencyService.Get<IStatusBar>().HideStatusBar();
            base.OnAppearing();
        }

        public void SetHome()
        {
            // The null check lets the constructor's call build the page even though Detail is
            // still unset; if the page is already shown, only the menu is closed.
            if (detailPageChoice == null || Detail != detailPageChoice)
            {
                if (detailPageChoice == null)
                {
                    teethPage = new TeethPage(this);
                    detailPageChoice = new NavigationPage(teethPage);
                }
                else
                {
                    // A reused teeth page must not scroll back to its start value on the next
                    // layout.
                    teethPage.Init = false;
                }
                Detail = detailPageChoice;
                labelChoice.TextColor = FormsHelper.ColorActive;
                labelConfig.TextColor = Color.Default;
                labelInfo.TextColor = Color.Default;

            }
            IsPresented = false;
        }

        public void SetConfig()
        {
            if (Detail != detailPageConfig)
            {
                // ConfigPage is built once and receives this page.
                if (detailPageConfig == null)
                {
                    detailPageConfig = new NavigationPage(new ConfigPage(this));
                }
                Detail = detailPageConfig;
                labelChoice.TextColor = Color.Default;
                labelConfig.TextColor = FormsHelper.ColorActive;
                labelInfo.TextColor = Color.Default;
            }
            IsPresented = false;
        }
        void GrChoice_Tapped(object sender, System.EventArgs e)
        {
            SetHome();
        }
        void GrConfig_Tapped(object sender, System.EventArgs e)
        {
            SetConfig();
        }
        void GrInfo_Tapped(object sender, System.EventArgs e)
        {
            // Follows the same pattern as SetHome and SetConfig, written inline in the tap
            // handler.
            if (Detail != detailPageInfo)
            {
                if (detailPageInfo == null)
                {
                    detailPageInfo = new NavigationPage(new InfoPage());
                }
                Detail = detailPageInfo;
                labelChoice.TextColor = Color.Default;
                labelConfig.TextColor = Color.Default;
                labelInfo.TextColor = FormsHelper.ColorActive;
            }
            IsPresented = false;
        }
    }
}
