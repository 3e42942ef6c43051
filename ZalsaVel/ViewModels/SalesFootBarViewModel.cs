/*
 * Builds the sales footbar's items like the coach one, but under /pageViews/app/sales/: each id
 * names the icon and the page, and Setting.Host is read when the view model is built.
 */
using AppSetting;
using ZalsaVel.Models;

namespace ZalsaVel.ViewModels
{
    // SalesFootBar's tabs and sub-items; 销售 and 会员 only open their sub-bars.
    public class SalesFootBarViewModel
    {
        public MenuBarItem HomeBar { get; } = Item("home");
        public MenuBarItem MemberBar { get; } = new MenuBarItem("member", "");
        /// <summary>
        /// The tests expect the tab labelled 业绩 to load order.html, which is this item's page.
        /// </summary>
        public MenuBarItem OrderBar { get; } = Item("order");
        public MenuBarItem SalesBar { get; } = new MenuBarItem("sales", "");
        public MenuBarItem MessageBar { get; } = Item("message");

        /// <summary>
        /// The id is saleCar, so the page is saleCar.html and the icons are saleCar.png and
        /// saleCar_selected.png.
        /// </summary>
        public MenuBarItem subSaleCardBar { get; } = Item("saleCar");
        public MenuBarItem subRenewalBar { get; } = Item("renewal");
        public MenuBarItem subUpgradeBar { get; } = Item("upgrade");
        public MenuBarItem subContractsBar { get; } = Item("contracts");

        public MenuBarItem subMemberQuerybar { get; } = Item("memberQuery");
        public MenuBarItem subMemberManageBar { get; } = Item("memberManage");

        static MenuBarItem Item(string id)
        {
            return new MenuBarItem(id, Setting.Host + "/pageViews/app/sales/" + id + ".html");
        }
    }
}
