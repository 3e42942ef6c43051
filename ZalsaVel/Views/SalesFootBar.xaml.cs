/*
 * Drives a footer tab bar: the constructor makes a SalesFootBarViewModel the binding context,
 * routes every menu item's OnOpenUrl event to one handler, and then opens the home item. The
 * handler runs on the main thread. For the "sales" and "member" ids it shows a 40-high sub-menu
 * row holding the matching grid, and collapses that row when the same item is tapped again. It
 * then points the parent's webBrowser WebView at the item's URL with nojump=true added, and moves
 * the Selected highlight, tracked in preButton, to the sender.
 */
using ZalsaVel.ViewModels;
using System;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalsaVel.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SalesFootBar : ContentView
    {
        Models.MenuBarItem preButton = null;
        SalesFootBarViewModel viewModel;
        public SalesFootBar ()
		{
			InitializeComponent ();

            // The sub-menu row starts collapsed. Later code treats height 0 as hidden and exactly
            // 40 as open.
            footGrid.RowDefinitions[0].Height = 0;
            if (Device.PlatformServices.RuntimePlatform == Device.iOS)
            {
                if (Device.Info.PixelScreenSize.Height == 2436)
                {
                    footBar.RowDefinitions[1].Height = 34;
                }
            }

            BindingContext = viewModel = new SalesFootBarViewModel();
            viewModel.SalesBar.OnOpenUrl += OnOpenUrl;
            viewModel.MemberBar.OnOpenUrl += OnOpenUrl;
            viewModel.HomeBar.OnOpenUrl += OnOpenUrl;
            viewModel.MessageBar.OnOpenUrl += OnOpenUrl;
            viewModel.OrderBar.OnOpenUrl += OnOpenUrl;

            viewModel.subContractsBar.OnOpenUrl += OnOpenUrl;
            viewModel.subUpgradeBar.OnOpenUrl += OnOpenUrl;
            viewModel.subRenewalBar.OnOpenUrl += OnOpenUrl;
            viewModel.subSaleCardBar.OnOpenUrl += OnOpenUrl;

            viewModel.subMemberManageBar.OnOpenUrl += OnOpenUrl;
            viewModel.subMemberQuerybar.OnOpenUrl += OnOpenUrl;
            OnOpenUrl(viewModel.HomeBar, viewModel.HomeBar.Url, viewModel.HomeBar.ID);
        }

        private async Task OnOpenUrl(Models.MenuBarItem sender,string url, string id)
        {
            Device.BeginInvokeOnMainThread(() => 
            {
                if(id == "sales" || id == "member")
                {
                    // A second tap on the open item hides the row and returns, so no page loads
                    // and the selection stays as it is.
                    if(preButton == sender)
                    {
                        if(footGrid.RowDefinitions[0].Height.Value == 40)
                        {
                            footGrid.RowDefinitions[0].Height = 0;
                            return;
                        }
                    }
                    if(id == "sales")
                    {
                        gridSales.IsVisible = true;
                        gridMember.IsVisible = false;
                    }
                    else
                    {
                        gridSales.IsVisible = false;
                        gridMember.IsVisible = true;
                    }

                    footGrid.RowDefinitions[0].Height = 40;
                }
                else
                {
                    footGrid.RowDefinitions[0].Height = 0;
                }
                // Blank or whitespace URLs only update the bar and leave the current page loaded.
                if(url.Trim() != "")
                {
                    var web = Parent.FindByName<WebView>("webBrowser");
                    // If the URL already has a query, the flag is added with '&'. For example,
                    // "a?x=1" becomes "a?x=1&nojump=true" and "a" becomes "a?nojump=true".
                    if(url.IndexOf("?")>-1)
                    {
                        web.Source = url + "&nojump=true";
                    }
                    else
                    {
                        web.Source = url + "?nojump=true";
                    }
                }
                // This is a substring test on one string, so ids such as "renewal" leave the
                // current highlight unchanged.
                if("saleCar,renewal,upgrade,contracts".Contains(id) == false)
                {
                    if(preButton != null && preButton != sender)
                    {
                        preButton.Selected = false;
                    }
                    sender.Selected = true;
                    preButton = sender;
                }
            });
            // The work above is only queued, so this await just satisfies the async signature.
            await Task.CompletedTask;
        }
    }
}
