/*
 * Loads the members area in a web view and sends each navigation to a destination based on the
 * text of its URL. Coach addresses record the coach-manager flag in AppSetting and push
 * CoachMainPage. Sales addresses push SalesMainPage. Member addresses load in place, and PDFs open
 * through the system. Any other http or https address pushes a Default home page. All non-web
 * schemes are handed to the system. On a screen exactly 2436 pixels tall, the grid's first row is
 * collapsed.
 */
namespace ZalsaVel.Pages {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using System;
    
    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MembersPage : ContentPage {
        
        private string startUrl = "";

        public MembersPage()
        {
            this.InitializeComponent();
            // Only an exact height of 2436 pixels collapses the row; every other height keeps it.
            if (Device.Info.PixelScreenSize.Height == 2436)
            {
                this.gridMain.RowDefinitions[0].Height = 0;

            }
            this.webBrowser.Navigating += WebBrowser_Navigating;
        }


        public MembersPage(string url) : this()
        {
            // Random.Next excludes its upper bound, so n is between 10001 and 99998 and successive
            // loads usually request a different address.
            Int32 randomNumber = new Random().Next(10001, 99999);
            string startUrl = AppSetting.Setting.Host + "/pageViews/app/members/?from=app&n=" + randomNumber;

            Device.BeginInvokeOnMainThread(() =>
            {
                // The web view's Navigating event for this address reaches the handler below. It
                // matches "app/member" and is allowed to load.
                this.webBrowser.Source = startUrl;
            });
        }

        private void WebBrowser_Navigating(object sender, WebNavigatingEventArgs e)
        {
            Page mainPage = null;
            bool bNavigation = true;

            Uri cur_url = new Uri(e.Url);

            if (cur_url.Scheme == "http" || cur_url.Scheme == "https")
            {
                // The branch order matters. "app/coach" and "app/sales" are tested before
                // "app/member", and ".pdf" comes last. So a PDF under the members path loads in
                // place rather than opening externally. Each test requires the text after the
                // first character of the URL.
                if (e.Url.ToLower().IndexOf("app/coach") > 0)
                {
                    // ToLower makes the check case-insensitive, so "isCoachManager=TRUE" also sets
                    // the flag.
                    if (e.Url.ToLower().IndexOf("iscoachmanager=true") > 0)
                    {
                        AppSetting.Setting.IsCoachManager = true;
                    }
                    else
                    {
                        AppSetting.Setting.IsCoachManager = false;
                    }

                    mainPage = new CoachMainPage();
                }
                else if (e.Url.ToLower().IndexOf("app/sales") > 0)
                {
                    mainPage = new SalesMainPage();
                }
                else if (e.Url.ToLower().IndexOf("app/member") > 0)
                {
                    // Leaves mainPage null and Cancel false, so the web view continues loading;
                    // "app/members" matches here too.
                    bNavigation = false;
                }
                else if (e.Url.ToLower().IndexOf(".pdf") > 0)
                {
                    bNavigation = false;
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        Device.OpenUri(new Uri(e.Url));
                    });
                    e.Cancel = true;
                }
                else
                {
                    // The clicked address is discarded; the pushed page always opens the home
                    // page.
                    mainPage = new Default("index.html");
                }

                if (bNavigation)
                {
                    // Like the other pages, this relies on login having made the main page a
                    // NavigationPage.
                    NavigationPage mPage = (NavigationPage)Xamarin.Forms.Application.Current.MainPage;

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        mPage.PushAsync(mainPage);
                    });

                    e.Cancel = true;
                }
            }
            else
            {
                // Every scheme other than http and https, not only tel, is passed to the system
                // and cancelled in the view.
                Device.OpenUri(cur_url);
                e.Cancel = true;
            }

        }
    }
}
