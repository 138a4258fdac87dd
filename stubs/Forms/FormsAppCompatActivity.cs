// Stand-in for Forms' Android platform (Xamarin.Forms.Platform.Android): the activity that shows a
// Forms application, doing a renderer's part and no more. Every element of a page shown gets
// IsPlatformEnabled, the page is laid out to the screen and gets Appearing; a page pushed, popped back
// to or set as Detail is shown the same way, the page that it covers gets Disappearing, and scroll
// requests are answered as the Android renderers answer them.
using System.ComponentModel;
using System.Linq;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        public static int TabLayoutResource { get; set; }
        public static int ToolbarResource { get; set; }

        protected void LoadApplication(Application application)
        {
            void ShowMainPage() => Show(application.MainPage, new Rectangle(Point.Zero, Device.Info.ScaledScreenSize));
            application.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage))
                    ShowMainPage();
            };
            ShowMainPage();
        }

        static void Show(Page page, Rectangle bounds)
        {
            foreach (var element in page.Descendants().OfType<VisualElement>().Prepend(page))
            {
                element.IsPlatformEnabled = true;
                Hook(element);
            }
            var masterDetail = page as MasterDetailPage;
            if (masterDetail != null)
                ((IMasterDetailPageController)masterDetail).MasterBounds = ((IMasterDetailPageController)masterDetail).DetailBounds = bounds;
            page.Layout(bounds);
            ((IPageController)page).SendAppearing();
            if (masterDetail != null)
                ((IPageController)masterDetail.Detail).SendAppearing();
        }

        static void Hook(VisualElement element)
        {
            if (element is ScrollView scrollView)
            {
                scrollView.ScrollToRequested -= OnScrollToRequested;
                scrollView.ScrollToRequested += OnScrollToRequested;
            }
            else if (element is NavigationPage || element is MasterDetailPage)
            {
                element.PropertyChanging -= OnShownPageChanging;
                element.PropertyChanging += OnShownPageChanging;
                element.PropertyChanged -= OnShownPageChanged;
                element.PropertyChanged += OnShownPageChanged;
            }
        }

        static void OnScrollToRequested(object sender, ScrollToRequestedEventArgs e)
        {
            var scrollView = (ScrollView)sender;
            var position = e.Mode == ScrollToMode.Element
                ? scrollView.GetScrollPositionForElement((VisualElement)e.Element, e.Position)
                : new Point(e.ScrollX, e.ScrollY);
            ((IScrollViewController)scrollView).SetScrolledPosition(position.X, position.Y);
            ((IScrollViewController)scrollView).SendScrollFinished();
        }

        /// <summary>The page that a navigation page (after a push or a pop) or a master-detail page shows.</summary>
        static Page ShownPage(object sender, string propertyName)
        {
            if (sender is NavigationPage navigationPage && propertyName == nameof(NavigationPage.CurrentPage))
                return navigationPage.CurrentPage;
            if (sender is MasterDetailPage masterDetail && propertyName == nameof(MasterDetailPage.Detail))
                return masterDetail.Detail;
            return null;
        }

        static void OnShownPageChanging(object sender, Xamarin.Forms.PropertyChangingEventArgs e)
        {
            if (ShownPage(sender, e.PropertyName) is Page covered)
                ((IPageController)covered).SendDisappearing();
        }

        static void OnShownPageChanged(object sender, PropertyChangedEventArgs e)
        {
            if (ShownPage(sender, e.PropertyName) is Page shown && ((VisualElement)sender).IsPlatformEnabled)
                Show(shown, sender is MasterDetailPage masterDetail
                    ? ((IMasterDetailPageController)masterDetail).DetailBounds : ((VisualElement)sender).Bounds);
        }
    }
}
