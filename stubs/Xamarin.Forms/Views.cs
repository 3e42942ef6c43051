// Stand-in for Xamarin.Forms (no registry serves it), written from ZalsaVel's calls: the views, layouts and values
// that its pages, footbars and view models use. Nothing here draws: the phone's renderers are not rebuilt.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Input;

namespace Xamarin.Forms
{
    public class View : Element
    {
        public View()
        {
            GestureRecognizers = new ElementCollection<GestureRecognizer>(this);
        }

        public bool IsVisible { get; set; } = true;

        public IList<GestureRecognizer> GestureRecognizers { get; }
    }

    public class ContentView : View
    {
        View content;

        public View Content
        {
            get { return content; }
            set { (content = value).Parent = this; }
        }
    }

    public class Layout : View
    {
        public Layout()
        {
            Children = new ElementCollection<View>(this);
        }

        public IList<View> Children { get; }
    }

    public class StackLayout : Layout
    {
    }

    public class FlexLayout : Layout
    {
    }

    public class Grid : Layout
    {
        public IList<RowDefinition> RowDefinitions { get; } = new List<RowDefinition>();

        public IList<ColumnDefinition> ColumnDefinitions { get; } = new List<ColumnDefinition>();
    }

    public class RowDefinition
    {
        public GridLength Height { get; set; }
    }

    public class ColumnDefinition
    {
        public GridLength Width { get; set; }
    }

    public struct GridLength
    {
        public GridLength(double value)
        {
            Value = value;
        }

        public double Value { get; }

        public static implicit operator GridLength(double value)
        {
            return new GridLength(value);
        }

        // "50" is a fixed size; "*" and "2*" share out the room that is left.
        public static GridLength Parse(string text)
        {
            // Only the number survives: 2* and a fixed 2 give the same GridLength, where
            // Xamarin.Forms also records star or absolute units.
            return new GridLength(text == "*" ? 1 : double.Parse(text.TrimEnd('*'), CultureInfo.InvariantCulture));
        }
    }

    public class Label : View
    {
        public string Text { get; set; }
    }

    public class Image : View
    {
    }

    // Setting Source shows that page and raises Navigated; a link that the page follows raises Navigating first and,
    // unless a handler cancels it, is shown the same way.
    public class WebView : View
    {
        string source;

        public event EventHandler<WebNavigatingEventArgs> Navigating;

        public event EventHandler<WebNavigatedEventArgs> Navigated;

        public string Source
        {
            get { return source; }
            // Navigated fires at once inside the setter; Xamarin.Forms raises it once the page has
            // loaded, and its Source is a WebViewSource, not a string.
            set
            {
                source = value;
                Navigated?.Invoke(this, new WebNavigatedEventArgs { Url = value });
            }
        }

        internal void Follow(string url)
        {
            var navigating = new WebNavigatingEventArgs { Url = url };
            Navigating?.Invoke(this, navigating);
            if (!navigating.Cancel)
            {
                Source = url;
            }
        }
    }

    public class WebNavigatingEventArgs : EventArgs
    {
        public string Url { get; internal set; }

        public bool Cancel { get; set; }
    }

    public class WebNavigatedEventArgs : EventArgs
    {
        public string Url { get; internal set; }
    }

    public class GestureRecognizer : Element
    {
    }

    public class TapGestureRecognizer : GestureRecognizer
    {
        public ICommand Command { get; set; }

        public event EventHandler Tapped;

        internal void Tap(View view)
        {
            Command?.Execute(null);
            Tapped?.Invoke(view, EventArgs.Empty);
        }
    }

    public class Command : ICommand
    {
        readonly Action execute;

        public Command(Action execute)
        {
            this.execute = execute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            execute();
        }
    }

    public struct Color
    {
        readonly string hex;

        Color(string hex)
        {
            this.hex = hex;
        }

        public static Color FromHex(string hex)
        {
            return new Color(hex);
        }

        /// <summary>
        /// Gives back the hex text as it was given; Xamarin.Forms' Color parses it into components
        /// and prints those.
        /// </summary>
        public override string ToString()
        {
            return hex;
        }
    }
}
