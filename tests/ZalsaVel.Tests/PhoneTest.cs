using System.Linq;
using AppSetting;
using Xamarin.Forms;
using Xunit;

// Application.Current, Setting and Device are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZalsaVel.Tests
{
    // Drives the app as the phone does, and reads the screen as its user would.
    public abstract class PhoneTest
    {
        protected const string Club = "http://127.0.0.1:8000";

        protected PhoneTest()
        {
            Host.Init();
            Setting.Host = Club;
        }

        protected static void Open(Page page)
        {
            new Application { MainPage = new NavigationPage(page) };
            // Runs what the page queued for the main thread while it was built, so the screen
            // shows it.
            Host.RunMainQueue();
        }

        protected static string[] Lines => Host.Screen().Split('\n');

        /// <summary>
        /// The first line is "FullName Title", so "ZalsaVel.Pages.Default 首页" gives "Default".
        /// </summary>
        protected static string Shown => Lines[0].Split(' ')[0].Replace("ZalsaVel.Pages.", "");

        protected static string Web => Lines.Single(line => line.StartsWith("web ")).Substring(4);

        protected static bool Shows(string text)
        {
            return Lines.Any(line => line.StartsWith("[" + text + "]"));
        }

        // The one tab whose colour differs from the others'.
        protected static string Selected(params string[] tabs)
        {
            // Skips "[", the tab and "] ", leaving only the colour. Single throws if the tab is
            // missing or listed twice.
            string Colour(string tab) => Lines.Single(line => line.StartsWith("[" + tab + "]")).Substring(tab.Length + 2);
            // Throws unless exactly one tab has a colour that no other tab shares.
            return tabs.Single(tab => tabs.Count(other => Colour(other) == Colour(tab)) == 1);
        }
    }
}
