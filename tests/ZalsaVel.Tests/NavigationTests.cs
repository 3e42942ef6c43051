/*
 * Checks how links followed through Host.Link are routed from the members page reached via login,
 * from each main page, and from the generic Default page. A link may open another page on top or
 * load in the same web view. It may also be handed to the phone, which the tests read back from
 * Host.Opened.
 */
using System;
using System.Threading;
using Xamarin.Forms;
using Xunit;
using ZalsaVel.Pages;

namespace ZalsaVel.Tests
{
    public class NavigationTests : PhoneTest
    {
        [Fact]
        public void MembersPageRoutesItsLinks()
        {
            new Application { MainPage = new login() };
            // This link is expected to bring up MembersPage, which the final Back returns to.
            Host.Link(Club + "/pageViews/app/member/");

            Host.Link(Club + "/pageViews/app/coach/");
            Assert.Equal("CoachMainPage", Shown);
            // When opened from a member link, the coach page shows no 管理 entry.
            Assert.False(Shows("管理"));
            Host.Back();
            Host.Link(Club + "/pageViews/app/sales/");
            Assert.Equal("SalesMainPage", Shown);
            Host.Back();
            Host.Link(Club + "/pageViews/app/member/card.html");
            Assert.Equal(Club + "/pageViews/app/member/card.html", Web);
            Host.Link(Club + "/files/contract.pdf");
            Host.Link("tel:10086");
            // The pdf and the tel: address go to the phone, not to the web view.
            Assert.Equal(new[] { Club + "/files/contract.pdf", "tel:10086" }, Host.Opened);

            Host.Link(Club + "/pageViews/news.html");
            // An address outside app/ opens Default titled 首页 and loads the site's index page.
            Assert.Equal("Default 首页", Lines[0].Replace("ZalsaVel.Pages.", ""));
            Assert.Equal(Club + "/pageViews/index.html", Web);
            Host.Back();
            Assert.Equal("MembersPage", Shown);
        }

        [Theory]
        [InlineData(typeof(SalesMainPage))]
        [InlineData(typeof(CoachMainPage))]
        public void MainPageLinksOpenTheGenericPageASecondAfterALoad(Type page)
        {
            Open((Page)Activator.CreateInstance(page));
            Host.Link(Club + "/pageViews/list.html");
            Assert.Equal(Club + "/pageViews/list.html", Web);

            // After more than a second past the first load, a new address opens Default instead of
            // loading in place.
            Thread.Sleep(1100);
            Host.Link(Club + "/pageViews/detail.html");
            Assert.Equal("Default", Shown);
            Assert.Equal(Club + "/pageViews/detail.html", Web);
            Host.Back();
            Host.Link(Club + "/files/contract.pdf?nojump=true");
            Host.Link("tel:10086");

            Assert.Equal(page.Name, Shown);
            Assert.Equal(new[] { Club + "/files/contract.pdf?nojump=true", "tel:10086" }, Host.Opened);
            // With nojump=true, the address stays in the main page's own web view.
            Host.Link(Club + "/pageViews/list.html?page=2&nojump=true");
            Assert.Equal(page.Name, Shown);
            Assert.Equal(Club + "/pageViews/list.html?page=2&nojump=true", Web);
        }

        [Fact]
        public void GenericPageOpensAnotherAddressOnTop()
        {
            string contract = Club + "/files/contract.pdf";
            Open(new Default(contract));
            Host.Link(Club + "/pageViews/news.html");
            Assert.Equal(Club + "/pageViews/news.html", Web);

            Thread.Sleep(350);
            Host.Link(contract + "#page=2");
            Host.Link("tel:10086");
            // other.html opens a new Default on top, so Back shows news.html again.
            Host.Link(Club + "/pageViews/other.html");
            Assert.Equal(new[] { contract + "#page=2", "tel:10086" }, Host.Opened);
            Assert.Equal(Club + "/pageViews/other.html", Web);
            Host.Back();
            Assert.Equal(Club + "/pageViews/news.html", Web);
        }
    }
}
