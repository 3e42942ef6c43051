/*
 * Shows a web view for coaches and moves the user's link clicks out of it. Once a second has
 * passed since the last completed load, an http or https link opens in a new Default page pushed
 * onto the app's navigation stack. A link is exempt when it carries a nojump=true query parameter;
 * an exempt link that points to a PDF is handed to the system instead. Tel links go to the system
 * immediately. The startTime field, reset by each completed load, connects the two handlers.
 */
namespace ZalsaVel.Pages {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using System;
    using System.Net.Http;
    
    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CoachMainPage : ContentPage {
        
        private DateTime startTime;
        
        private string startUrl = "";
        
        private bool bFirst = true;
        
        public CoachMainPage() {
            this.InitializeComponent();

            this.startTime = DateTime.Now;

            this.webBrowser.Navigating += WebBrowser_Navigating;
            this.webBrowser.Navigated += WebBrowser_Navigated;
            
        }

        /// <summary>
        /// Restarts the one-second grace window after every completed load, so redirects and
        /// script-driven loads that follow right away stay in this view.
        /// </summary>
        private void WebBrowser_Navigated(object sender, WebNavigatedEventArgs e)
        {
            this.bFirst = false;
            this.startTime = DateTime.Now;
        }

        private void WebBrowser_Navigating(object sender, WebNavigatingEventArgs e)
        {
            Uri cur_url = new Uri(e.Url);

            if (cur_url.Scheme == "http" || cur_url.Scheme == "https")
            {
                // Example: a navigation 400 ms after the last load stays here, while one 1500 ms
                // after it is intercepted. Math.Abs makes the order of the subtraction irrelevant.
                if (Math.Abs(startTime.Subtract(DateTime.Now).TotalMilliseconds) > 1000)
                {
                    if (e.Url.IndexOf("?nojump=true") < 0 && e.Url.IndexOf("&nojump=true") < 0)
                    {
                        // The cast needs the application's main page to be a NavigationPage, as
                        // login installs it. Any other main page makes it throw
                        // InvalidCastException.
                        NavigationPage mPage = (NavigationPage)Xamarin.Forms.Application.Current.MainPage;

                        Device.BeginInvokeOnMainThread(() =>
                        {
                            mPage.PushAsync(new Default(e.Url));
                        });

                        // Cancelling keeps this view on its current document while the pushed page
                        // loads the link.
                        e.Cancel = true;
                    }
                    else
                    {
                        if (e.Url.ToLower().IndexOf(".pdf") > 0)
                        {
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                Device.OpenUri(new Uri(e.Url));
                            });
                            e.Cancel = true;
                        }
                    }
                }
            }
            else if (cur_url.Scheme == "tel")
            {
                Device.OpenUri(cur_url);
                e.Cancel = true;
            }
        }


        public CoachMainPage(string url) : this()
        {
            startUrl = url;

            Device.BeginInvokeOnMainThread(() =>
            {
                // Only the relative part passes through Replace, so the host's "://" is kept. For
                // example, "/a.html" gives "/pageViews//a.html", which collapses to
                // "/pageViews/a.html".
                this.webBrowser.Source = AppSetting.Setting.Host + ("/pageViews/" + url).Replace("//", "/");
            });
        }
    }
}
