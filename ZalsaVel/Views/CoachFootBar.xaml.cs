/*
 * Builds a footer menu bar for coaches. The constructor creates its view model, subscribes one
 * handler to the OnOpenUrl event of each listed menu item, hides manager-only controls for
 * non-managers, and then opens the home item. The handler queues its work on the main thread. For
 * the six parent ids it shows the matching sub-menu grid, tracks the selected parent in preButton,
 * and toggles the 40-unit sub-menu row when the same parent is tapped again. Any non-blank url is
 * loaded, with a nojump=true query parameter added, into a WebView named webBrowser found through
 * the view's Parent.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ZalsaVel.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZalsaVel.Models;

namespace ZalsaVel.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CoachFootBar : ContentView
    {
        /// <summary>
        /// The last parent item selected, used to clear its Selected flag and to detect a repeat
        /// tap that toggles the sub-menu row.
        /// </summary>
        private MenuBarItem preButton;
        private CoachFootBarViewModel viewModel;
        public CoachFootBar()
        {
            InitializeComponent();

            this.BindingContext = viewModel=new CoachFootBarViewModel();
            // Row 0 holds the sub-menu strip; it starts collapsed and is opened only by OnOpenUrl.
            this.footGrid.RowDefinitions[0].Height = 0;
            if (Device.PlatformServices.RuntimePlatform == Device.iOS)
            {
                // Only this exact pixel height gives footBar's second row 34 units; other screens
                // keep the XAML height.
                if (Device.Info.PixelScreenSize.Height== 2436)
                {
                    this.footBar.RowDefinitions[1].Height = 34;
                }
            }

            //设置监听事件
            viewModel.HomeBar.OnOpenUrl += OnOpenUrl;
            viewModel.SalesBar.OnOpenUrl += OnOpenUrl;
            viewModel.MemberBar.OnOpenUrl += OnOpenUrl;
            viewModel.AchievementBar.OnOpenUrl += OnOpenUrl;
            viewModel.ManageBar.OnOpenUrl += OnOpenUrl;
            viewModel.TeamCourseBar.OnOpenUrl += OnOpenUrl;

            viewModel.MemberInfoBar.OnOpenUrl += OnOpenUrl;
            viewModel.MemberManageBar.OnOpenUrl += OnOpenUrl;
            viewModel.MemberBookCountBar.OnOpenUrl += OnOpenUrl;

            viewModel.AchievementCourseBar.OnOpenUrl += OnOpenUrl;
            viewModel.AchievementSaleBar.OnOpenUrl += OnOpenUrl;
            viewModel.AchievementContractBar.OnOpenUrl += OnOpenUrl;

            viewModel.ManageUnableCoach.OnOpenUrl += OnOpenUrl;
            viewModel.ManageArrangeCoach.OnOpenUrl += OnOpenUrl;


            viewModel.TeamCourseArrangeClass.OnOpenUrl += OnOpenUrl;
            viewModel.TeamCourseArrangeCourse.OnOpenUrl += OnOpenUrl;
            viewModel.TeamCourseBeginEnd.OnOpenUrl += OnOpenUrl;

            //控制显示 如果是经理 则管理按钮显示 否则隐藏
            if (!AppSetting.Setting.IsCoachManager)
            {
                // Column 4 gets zero width so the hidden manage button takes no space.
                this.footBar.ColumnDefinitions[4].Width = 0;
                this.gridManage.IsVisible = false;
                this.teamarrangeclass.IsVisible = false;
                this.teamarrangecourse.IsVisible = false;
            }

            // Opens home at startup, which selects HomeBar, collapses the sub-menu row and loads
            // its url; the returned task is not awaited.
            OnOpenUrl(viewModel.HomeBar, viewModel.HomeBar.Url, viewModel.HomeBar.ID);
        }

      /// <summary>
      /// Returns a completed task at once; the UI work is only queued to the main thread and may
      /// run after the caller resumes.
      /// </summary>
      private async Task OnOpenUrl(MenuBarItem sender, string url,string id)
        {
            Device.BeginInvokeOnMainThread(()=> {
                string[] allParentButton = "home,member,sales,achievement,manage,teamcourse".Split(',');
                // Home, sales and any child id collapse the sub-menu row, so choosing a child item
                // closes the strip it came from.
                if (id=="sales" || id == "home"|| !allParentButton.Contains(id))
                {
                    footGrid.RowDefinitions[0].Height = 0;
                }
                else if(preButton == sender)
                {
                    // A repeat tap on the selected parent toggles the row: a height of 40 becomes
                    // 0, and any other height becomes 40.
                    if (footGrid.RowDefinitions[0].Height.Value == 40)
                    {
                        footGrid.RowDefinitions[0].Height = 0;
                    }
                    else
                    {
                        footGrid.RowDefinitions[0].Height = 40;
                    }
                }
                else if(allParentButton.Contains(id))
                {
                    // A newly chosen parent (member, achievement, manage or teamcourse) opens the
                    // row.
                    footGrid.RowDefinitions[0].Height = 40;
                }

                if (allParentButton.Contains(id))
                {
                    // All four sub-menu grids are hidden first so that at most one stays visible;
                    // home and sales leave them all hidden.
                    gridMember.IsVisible = false;
                    gridAchievement.IsVisible = false;
                    gridManage.IsVisible = false;
                    gridTeamCourse.IsVisible = false;

                    if (id == "sales" || id=="home")
                    {
                       
                    }
                    else if (id == "achievement")
                    {
                        gridAchievement.IsVisible = true;
                    }
                    else if (id == "manage")
                    {
                        gridManage.IsVisible = true;
                    }
                    else if(id=="teamcourse")
                    {
                        gridTeamCourse.IsVisible = true;
                    }
                    else if(id=="member")
                    {
                        gridMember.IsVisible = true;
                    }
                }

                if (allParentButton.Contains(id))
                {
                    // Child ids skip this block, so the parent stays highlighted while a child
                    // page is open; for example, tapping member then MemberInfoBar keeps member
                    // selected and preButton unchanged.
                    if(preButton!=null && preButton!=sender)
                    {
                        preButton.Selected = false;
                    }
                 
                    sender.Selected = true;
                    preButton = sender;
                }


                // A blank url only changes menu state, and the WebView keeps its current page.
                if (url.Trim() != "")
                {
                    WebView view = this.Parent.FindByName<WebView>("webBrowser");
                    // For example, "a.html?x=1" becomes "a.html?x=1&nojump=true", while "a.html"
                    // becomes "a.html?nojump=true".
                    if (url.IndexOf("?") > -1)
                    {
                        view.Source = url + "&nojump=true";
                    }
                    else
                    {
                        view.Source = url + "?nojump=true";
                    }
                    
                }
            }
            );
            // Gives the async method an await; no result is carried.
            await Task.CompletedTask;
        }
}
}
