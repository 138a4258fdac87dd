// Stand-in for Android's home screen: launches the app's activity marked MainLauncher = true through
// the Android stand-in, and prints the page on screen.
using System;
using System.Linq;
using System.Reflection;
using Android;
using Android.App;
using Xamarin.Forms;

public static class Launcher
{
    /// <summary>Launches the app and returns the activity on screen.</summary>
    public static Activity Launch()
    {
        var launcher = Assembly.Load("ToothScout.Droid").GetTypes()
            .Single(type => type.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
        StandInDevice.Start(launcher);
        return StandInDevice.Foreground;
    }

    static void Main()
    {
        Launch();
        var page = Application.Current.MainPage;
        Console.WriteLine("on screen: " + Describe(page));
        if (page is MasterDetailPage masterDetail)
            Console.WriteLine("detail: " + Describe(masterDetail.Detail));
    }

    static string Describe(Page page)
        => page is NavigationPage navigation ? Describe(navigation.CurrentPage) : $"{page.GetType().FullName} \"{page.Title}\"";
}
