// Stand-in for the phone's side of Xamarin.Forms (the platform that the phone's host sets up; not Xamarin.Forms' API):
// the platform and screen, the main thread's queue, what a person does on the screen (reads it, taps a text, follows
// a link, goes back) and the addresses the app hands to the phone. Used by stubs/Phone and the tests.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Xamarin.Forms
{
    public static class Host
    {
        internal static readonly Queue<Action> MainQueue = new Queue<Action>();

        public static readonly List<string> Opened = new List<string>();

        public static void Init(string platform = "Android", double screenHeight = 1920)
        {
            MainQueue.Clear();
            Opened.Clear();
            Device.PlatformServices = new PlatformServices { RuntimePlatform = platform };
            Device.Info = new DeviceInfo { PixelScreenSize = new Size { Height = screenHeight } };
        }

        public static void RunMainQueue()
        {
            while (MainQueue.Count > 0)
            {
                MainQueue.Dequeue()();
            }
        }

        static Page Shown => Application.Current.MainPage is NavigationPage navigation ? navigation.CurrentPage : Application.Current.MainPage;

        // The element showing the text, or the nearest parent with a TapGestureRecognizer, takes the tap.
        public static void Tap(string text)
        {
            Label label = Visible(Shown).OfType<Label>().FirstOrDefault(l => l.Text != null && l.Text.Split('\n').Any(line => line.Trim() == text))
                ?? throw new InvalidOperationException(text + " is not on the screen");
            for (Element element = label; element != null; element = element.Parent)
            {
                TapGestureRecognizer tap = (element as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
                if (tap != null)
                {
                    tap.Tap((View)element);
                    break;
                }
            }
            RunMainQueue();
        }

        public static void Link(string url)
        {
            Visible(Shown).OfType<WebView>().First().Follow(url);
            RunMainQueue();
        }

        public static void Back()
        {
            (Application.Current.MainPage as NavigationPage)?.PopAsync();
            RunMainQueue();
        }

        // The page shown (class and Title), its web view's address, and each visible label with its TextColor.
        public static string Screen()
        {
            Page page = Shown;
            var screen = new StringBuilder(page.GetType().FullName + " " + page.Title + "\n");
            foreach (Element element in Visible(page))
            {
                if (element is WebView web)
                {
                    screen.Append("web " + web.Source + "\n");
                }
                else if (element is Label label && !string.IsNullOrWhiteSpace(label.Text))
                {
                    screen.Append("[" + Regex.Replace(label.Text.Trim(), @"\s+", " ") + "] " + label.GetValue("TextColor") + "\n");
                }
            }
            return screen.ToString();
        }

        static IEnumerable<Element> Visible(Element element)
        {
            yield return element;
            foreach (Element child in element.children.Where(Shows).SelectMany(Visible))
            {
                yield return child;
            }
        }

        // Hidden by IsVisible, or by a Grid that gives its row a height of 0 or its column a width of 0.
        static bool Shows(Element element)
        {
            if (element is View view && !view.IsVisible)
            {
                return false;
            }
            if (!(element.Parent is Grid grid))
            {
                return true;
            }
            int row = int.Parse(element.GetValue("Grid.Row") as string ?? "0");
            int column = int.Parse(element.GetValue("Grid.Column") as string ?? "0");
            return !(row < grid.RowDefinitions.Count && grid.RowDefinitions[row].Height.Value == 0)
                && !(column < grid.ColumnDefinitions.Count && grid.ColumnDefinitions[column].Width.Value == 0);
        }
    }
}
