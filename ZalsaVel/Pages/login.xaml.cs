/*
 * Serves as the entry page. It loads the members address and, on a reported navigation, replaces
 * the whole application's main page instead of pushing. The new main page is a NavigationPage
 * rooted at a page chosen from the URL. The navigation is always cancelled, so this page shows
 * nothing beyond that first redirection.
 */
namespace ZalsaVel.Pages {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using System;
    using System.ComponentModel;
    
    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class login : ContentPage {
        
        public login() {
            this.InitializeComponent();
            this.webBrowser.Source = AppSetting.Setting.Host + "/pageViews/app/members/?from=app";
            this.webBrowser.PropertyChanged += WebBrowser_PropertyChanged;
            this.webBrowser.Navigating += WebBrowser_Navigating;
        }

        private void WebBrowser_Navigating(object sender, WebNavigatingEventArgs e)
        {
            Page newPage = null;

            // No scheme check here. Coach is tested first, then sales, then member, and anything
            // else falls back to SalesMainPage. For example, ".../app/members/?from=app" creates a
            // MembersPage, which reloads the members address with its own random n.
            if (e.Url.ToLower().IndexOf("app/coach") > 0)
            {
                if(e.Url.ToLower().IndexOf("iscoachmanager=true") > 0)
                {
                    AppSetting.Setting.IsCoachManager = true;
                }
                else
                {
                    AppSetting.Setting.IsCoachManager = false;
                }
                newPage = new CoachMainPage();
            }
            else if (e.Url.ToLower().IndexOf("app/sales") > 0)
            {
                newPage = new SalesMainPage();
            }
            else if(e.Url.ToLower().IndexOf("app/member") > 0)
            {
                newPage = new MembersPage(e.Url);
            }
            else
            {
                newPage = new SalesMainPage();
            }

            // Installing a NavigationPage here is what the casts in the other pages rely on before
            // they call PushAsync.
            Xamarin.Forms.Application.Current.MainPage = new NavigationPage(newPage);
            e.Cancel = true;
        }

        private void WebBrowser_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
         
        }
    }
}
