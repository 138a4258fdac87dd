// Stand-in for Forms' Android platform (Xamarin.Forms.Platform.Android): the activity that shows a
// Forms application, doing a renderer's part and no more. Every element of a page shown gets
// IsPlatformEnabled, the page is laid out to the screen and gets Appearing; pushes, pops, a new Detail
// and scroll requests are answered as the Android renderers answer them.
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
            application.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage))
                    Show(application.MainPage, new Rectangle(Point.Zero, Device.Info.ScaledScreenSize));
            };
            Show(application.MainPage, new Rectangle(Point.Zero, Device.Info.ScaledScreenSize));
        }

        static void Show(Page page, Rectangle bounds)
        {
            foreach (var element in page.Descendants().OfType<VisualElement>().Prepend(page))
            {
                element.IsPlatformEnabled = true;
                Hook(element);
            }
            if (page is MasterDetailPage masterDetail)
                ((IMasterDetailPageController)masterDetail).MasterBounds = ((IMasterDetailPageController)masterDetail).DetailBounds = bounds;
            page.Layout(bounds);
            ((IPageController)page).SendAppearing();
            if (page is MasterDetailPage shown)
                ((IPageController)shown.Detail).SendAppearing();
        }

        static void Hook(VisualElement element)
        {
            switch (element)
            {
                case ScrollView scrollView:
                    scrollView.ScrollToRequested -= OnScrollToRequested;
                    scrollView.ScrollToRequested += OnScrollToRequested;
                    break;
                case NavigationPage navigationPage:
                    var controller = (INavigationPageController)navigationPage;
                    controller.PushRequested -= OnPushRequested;
                    controller.PushRequested += OnPushRequested;
                    controller.PopRequested -= OnPopRequested;
                    controller.PopRequested += OnPopRequested;
                    controller.PopToRootRequested -= OnPopRequested;
                    controller.PopToRootRequested += OnPopRequested;
                    break;
                case MasterDetailPage masterDetail:
                    masterDetail.PropertyChanging -= OnDetailChanging;
                    masterDetail.PropertyChanging += OnDetailChanging;
                    masterDetail.PropertyChanged -= OnDetailChanged;
                    masterDetail.PropertyChanged += OnDetailChanged;
                    break;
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

        static void OnPushRequested(object sender, Internals.NavigationRequestedEventArgs e)
        {
            var navigationPage = (NavigationPage)sender;
            var stack = navigationPage.Navigation.NavigationStack;
            var covered = stack.Count > 1 && stack[stack.Count - 1] == e.Page ? stack[stack.Count - 2] : navigationPage.CurrentPage;
            if (covered != e.Page)
                ((IPageController)covered).SendDisappearing();
            Show(e.Page, navigationPage.Bounds);
        }

        /// <summary>A pop or a pop to the root: the page on top goes, the page that it uncovers appears.</summary>
        static void OnPopRequested(object sender, Internals.NavigationRequestedEventArgs e)
        {
            var navigationPage = (NavigationPage)sender;
            var stack = navigationPage.Navigation.NavigationStack;
            ((IPageController)stack[stack.Count - 1]).SendDisappearing();
            var uncovered = e.RequestType == Internals.NavigationRequestType.PopToRoot ? stack[0] : stack[stack.Count - 2];
            ((IPageController)uncovered).SendAppearing();
        }

        static void OnDetailChanging(object sender, Xamarin.Forms.PropertyChangingEventArgs e)
        {
            var masterDetail = (MasterDetailPage)sender;
            if (e.PropertyName == nameof(MasterDetailPage.Detail) && masterDetail.Detail != null)
                ((IPageController)masterDetail.Detail).SendDisappearing();
        }

        static void OnDetailChanged(object sender, PropertyChangedEventArgs e)
        {
            var masterDetail = (MasterDetailPage)sender;
            if (e.PropertyName == nameof(MasterDetailPage.Detail) && masterDetail.IsPlatformEnabled)
                Show(masterDetail.Detail, ((IMasterDetailPageController)masterDetail).DetailBounds);
        }
    }
}
