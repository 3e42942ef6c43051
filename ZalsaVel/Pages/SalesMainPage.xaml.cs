/*
 * Hosts a web view that shows one page and opens each later http or https link as a new pushed
 * page. The constructor taking a URL builds the first address from Setting.Host. startTime is
 * reset on each completed navigation, so it opens a one-second window in which links load in
 * place. Links marked nojump=true stay in this view. PDF links are opened outside the app. tel
 * links go to the dialer.
 */
using System;
using AppSetting;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalsaVel.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SalesMainPage : ContentPage
    {
        WebView webView;
        DateTime startTime;
        string startUrl = "";
        bool bFirst = true;
        public SalesMainPage()
        {
            InitializeComponent();
            startTime = DateTime.Now;
            webBrowser.Navigating += WebBrowser_Navigating;
            webBrowser.Navigated += WebBrowser_Navigated;
            startTime = DateTime.Now;
        }

        private void WebBrowser_Navigated(object sender, WebNavigatedEventArgs e)
        {
            bFirst = false;
            // Restarting the timer gives each freshly loaded page a one-second grace period before
            // its links are redirected.
            startTime = DateTime.Now;
        }

        private void WebBrowser_Navigating(object sender, WebNavigatingEventArgs e)
        {
            var currentUri = new Uri(e.Url);
            if (currentUri.Scheme == "http" || currentUri.Scheme == "https")
            {
                // Navigations within one second of the last load, such as the first load or
                // redirects, stay in this view.
                if( Math.Abs( startTime.Subtract(DateTime.Now).TotalMilliseconds)>1000 )
                {
                    if( e.Url.IndexOf("?nojump=true")<0 && e.Url.IndexOf("&nojump=true")<0)
                    {
                        // The main page is cast to NavigationPage, so the pushed Default page goes
                        // on that page's navigation stack. Cancelling keeps this view on its
                        // current page.
                        var mPage = (NavigationPage)Application.Current.MainPage;
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            mPage.PushAsync(new Default(e.Url));
                        });
                        e.Cancel = true;
                        return;
                    }else
                    if (e.Url.ToLower().IndexOf(".pdf") > 0)
                    {
                        // This branch is reached only for nojump URLs. An index above zero means
                        // ".pdf" appears after the first character, and such a file is opened by
                        // the system.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            Device.OpenUri(new Uri(e.Url));
                        });
                        e.Cancel = true;
                        return;
                    }
                }
            }
            else if( currentUri.Scheme == "tel" )
            {
                // The dialer receives the tel link, and cancelling stops the web view from loading
                // it.
                Device.OpenUri(currentUri);
                e.Cancel = true;
            }
        }
        public SalesMainPage(string url) : this()
        {
            startUrl = url;
            Device.BeginInvokeOnMainThread(() =>
            {
                // The replacement runs before Host is prepended, so only the path is changed. For
                // example, "/a.html" becomes "/pageViews//a.html" and then "/pageViews/a.html".
                webBrowser.Source = Setting.Host + ("/pageViews/" + url).Replace("//", "/");
            });
        }

    }
}
