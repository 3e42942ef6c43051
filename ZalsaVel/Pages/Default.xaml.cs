/*
 * Provides the general web-view page that every pushed link opens in. It loads a start URL. After
 * 300 ms have passed since the last completed load, any http or https navigation to another
 * document opens as a further Default page on the navigation stack, so browsing builds a chain of
 * pages. Navigation inside the same document, where only the part after '#' differs, stays in
 * place. The exception is a PDF address, which the system opens. Tel links go straight to the
 * system.
 */
namespace ZalsaVel.Pages {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using System;
    
    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Default : ContentPage {
        
        /// <summary>
        /// Stays at DateTime.MinValue when only the parameterless constructor runs, so the 300 ms
        /// window is already open for the first navigation.
        /// </summary>
        private DateTime startTime;
        
        private string startUrl = "";
        
        public Default() {
            this.InitializeComponent();
            this.webBrowser.Navigating += WebBrowser_Navigating;
            this.webBrowser.Navigated += WebBrowser_Navigated;
        }

        private void WebBrowser_Navigated(object sender, WebNavigatedEventArgs e)
        {
            this.startTime = DateTime.Now;
        }

        private void WebBrowser_Navigating(object sender, WebNavigatingEventArgs e)
        {
            Uri cur_url = new Uri(e.Url);

            if (cur_url.Scheme == "http" || cur_url.Scheme == "https")
            {
                if (Math.Abs(startTime.Subtract(DateTime.Now).TotalMilliseconds) > 300)
                {
                    if (e.Url.Split('#')[0] != startUrl.Split('#')[0])
                    {
                        NavigationPage mPage = (NavigationPage)Xamarin.Forms.Application.Current.MainPage;

                        Device.BeginInvokeOnMainThread(() =>
                        {
                            mPage.PushAsync(new Default(e.Url));
                        });

                        e.Cancel = true;
                    }
                    else
                    { 
                        // ".pdf" found anywhere after the first character matches, including
                        // inside a query string. A PDF on another document is pushed as a page,
                        // not opened here.
                        if(e.Url.ToLower().IndexOf(".pdf") > 0)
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
        

        public Default(string url) : this()
        {
            // Starts the window at construction, so the initial load and any redirect within 300
            // ms stay in this view.
            startTime = DateTime.Now;

            if (url.IndexOf("http://") < 0 && url.IndexOf("https://") < 0)
            {
                startUrl = AppSetting.Setting.Host + ("/pageViews/" + url).Replace("//", "/");
                this.Title = "首页";
            }
            else
            {
                startUrl = url;
            }

          

            Device.BeginInvokeOnMainThread(() =>
            {
                // startUrl already holds the final address, so this is the same string the
                // fragment comparison above checks against.
                this.webBrowser.Source = startUrl;
            });
            

        }
    }
}
