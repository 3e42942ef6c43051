/*
 * Creates one MenuBarItem for each tab and sub-item of the coach footbar when the view model is
 * built, and each id also names its icon files. The addresses are joined during construction, so
 * Setting.Host must already be chosen before this view model exists.
 */
using AppSetting;
using ZalsaVel.Models;

namespace ZalsaVel.ViewModels
{
    // CoachFootBar's tabs and sub-items; 会员, 业绩, 管理 and 训练营 only open their sub-bars.
    public class CoachFootBarViewModel
    {
        public MenuBarItem HomeBar { get; } = Item("home");
        public MenuBarItem MemberBar { get; } = new MenuBarItem("member", "");
        public MenuBarItem SalesBar { get; } = Item("sales");
        public MenuBarItem AchievementBar { get; } = new MenuBarItem("achievement", "");
        public MenuBarItem ManageBar { get; } = new MenuBarItem("manage", "");
        public MenuBarItem TeamCourseBar { get; } = new MenuBarItem("teamcourse", "");

        public MenuBarItem MemberInfoBar { get; } = Item("memberInfo");
        public MenuBarItem MemberManageBar { get; } = Item("memberManage");
        public MenuBarItem MemberBookCountBar { get; } = Item("memberBookCount");

        public MenuBarItem AchievementCourseBar { get; } = Item("achievementCourse");
        public MenuBarItem AchievementSaleBar { get; } = Item("achievementSale");
        public MenuBarItem AchievementContractBar { get; } = Item("achievementContract");

        public MenuBarItem ManageUnableCoach { get; } = Item("manageUnableCoach");
        public MenuBarItem ManageArrangeCoach { get; } = Item("manageArrangeCoach");

        public MenuBarItem TeamCourseArrangeClass { get; } = Item("teamCourseArrangeClass");
        public MenuBarItem TeamCourseArrangeCourse { get; } = Item("teamCourseArrangeCourse");
        public MenuBarItem TeamCourseBeginEnd { get; } = Item("teamCourseBeginEnd");

        /// <summary>
        /// Joins Setting.Host as it stands at construction, so a host X with id memberInfo gives
        /// X/pageViews/app/coach/memberInfo.html; a null host leaves the address starting at
        /// /pageViews.
        /// </summary>
        static MenuBarItem Item(string id)
        {
            return new MenuBarItem(id, Setting.Host + "/pageViews/app/coach/" + id + ".html");
        }
    }
}
