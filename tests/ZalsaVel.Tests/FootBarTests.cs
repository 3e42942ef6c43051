using AppSetting;
using Xamarin.Forms;
using Xunit;
using ZalsaVel.Pages;
using ZalsaVel.Views;

namespace ZalsaVel.Tests
{
    public class FootBarTests : PhoneTest
    {
        [Fact]
        public void SalesFootBarLoadsItsTabsAndOpensTheirSubBars()
        {
            string[] tabs = { "首页", "会员", "业绩", "销售", "消息" };
            Open(new SalesMainPage());
            Assert.Equal("首页", Selected(tabs));
            // The first tab's page is expected with ?nojump=true appended to the item's address.
            Assert.Equal(Club + "/pageViews/app/sales/home.html?nojump=true", Web);

            Host.Tap("销售");
            Assert.True(Shows("售卡") && Shows("续会") && Shows("升级") && Shows("合同查看"));
            // A second tap on the same tab closes its sub-bar again.
            Host.Tap("销售");
            Assert.False(Shows("售卡"));

            Host.Tap("销售");
            // Choosing a sub-item loads its page, closes the sub-bar and leaves its tab selected.
            Host.Tap("售卡");
            Assert.Equal(Club + "/pageViews/app/sales/saleCar.html?nojump=true", Web);
            Assert.False(Shows("售卡"));
            Assert.Equal("销售", Selected(tabs));

            Host.Tap("会员");
            Assert.True(Shows("会员查询") && Shows("客户管理") && !Shows("售卡"));
            Host.Tap("业绩");
            Assert.Equal("业绩", Selected(tabs));
            // The tab labelled 业绩 loads order.html, the sales view model's OrderBar address.
            Assert.Equal(Club + "/pageViews/app/sales/order.html?nojump=true", Web);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void CoachFootBarShowsManagingToACoachManagerOnly(bool manager)
        {
            string[] tabs = { "首页", "会员", "售课", "业绩", "训练营" };
            // Set before the page opens; the 开班, 排课 and 管理 entries are expected only for a
            // manager.
            Setting.IsCoachManager = manager;
            Open(new CoachMainPage());
            Assert.Equal("首页", Selected(tabs));

            Host.Tap("业绩");
            Assert.True(Shows("销课查询") && Shows("售课查询") && Shows("合同查询"));
            Host.Tap("合同查询");
            Assert.Equal(Club + "/pageViews/app/coach/achievementContract.html?nojump=true", Web);
            Assert.False(Shows("合同查询"));

            Host.Tap("训练营");
            Assert.Equal("训练营", Selected(tabs));
            Assert.True(Shows("上课"));
            Assert.Equal(manager, Shows("开班"));
            Assert.Equal(manager, Shows("排课"));
            Assert.Equal(manager, Shows("管理"));
            if (manager)
            {
                Host.Tap("管理");
                Assert.True(Shows("设置禁排") && Shows("分配教练") && !Shows("上课"));
            }
        }

        [Theory]
        [InlineData("iOS", 2436, 34, 0)]
        [InlineData("Android", 2436, 0, 0)]
        [InlineData("iOS", 1920, 0, 20)]
        public void OnAnIPhoneXScreenFootBarsGetABottomRowOnIOSAndMembersPageDropsItsTopRow(string platform, double height, double bottomRow, double topRow)
        {
            // On iOS at 2436 pixels the footbars expect a 34-high bottom row; the members page's
            // top row is expected at 20 only on iOS at 1920.
            Host.Init(platform, height);

            Grid sales = new SalesMainPage().FindByName<SalesFootBar>("footButton").FindByName<Grid>("footBar");
            Grid coach = new CoachMainPage().FindByName<CoachFootBar>("coachfootbar").FindByName<Grid>("footBar");
            Grid members = new MembersPage().FindByName<Grid>("gridMain");

            Assert.Equal(bottomRow, sales.RowDefinitions[1].Height.Value);
            Assert.Equal(bottomRow, coach.RowDefinitions[1].Height.Value);
            Assert.Equal(topRow, members.RowDefinitions[0].Height.Value);
        }
    }
}
