/*
 * Tests the app's start-up: picking the host from Setting.HostList by which server answers with
 * success, falling back to NoServer when none answers, and rebuilding navigation once the login
 * web page follows a link. Each test drives the app through Host, runs the main queue so queued UI
 * work finishes, then reads the screen through PhoneTest's helpers.
 */
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using AppSetting;
using Xamarin.Forms;
using Xunit;
using ZalsaVel.Pages;

namespace ZalsaVel.Tests
{
    public class StartTests : PhoneTest
    {
        static string FreeAddress()
        {
            // Port 0 makes the OS pick an unused port, and stopping the listener frees it, so
            // nothing answers at the returned address unless a test listens there.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string address = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return address;
        }

        [Fact]
        public void TheFirstServerThatAnswersWithSuccessBecomesHostAndLoginShowsItsMembersPage()
        {
            string failing = FreeAddress(), live = FreeAddress();
            using var server = new HttpListener();
            server.Prefixes.Add(failing + "/");
            server.Prefixes.Add(live + "/");
            server.Start();
            // Requests to live get 200 and requests to failing get 503, so in the three-address
            // HostList below only the third entry succeeds.
            Task.Run(() =>
            {
                while (true)
                {
                    HttpListenerContext context = server.GetContext();
                    context.Response.StatusCode = context.Request.Url.ToString().StartsWith(live) ? 200 : 503;
                    context.Response.Close();
                }
            });
            Setting.HostList = new[] { FreeAddress(), failing, live };

            new App();
            Host.RunMainQueue();

            Assert.Equal(live, Setting.Host);
            Assert.Equal("login", Shown);
            Assert.Equal(live + "/pageViews/app/members/?from=app", Web);
        }

        [Fact]
        public void WithNoServerAnsweringNoServerHandsItsNumberToThePhone()
        {
            Setting.HostList = new[] { FreeAddress() };

            new App();
            Host.RunMainQueue();
            // Tapping the shown number should open the dialler through a tel: address.
            Host.Tap("13800000000");

            Assert.Equal("NoServer", Shown);
            Assert.Equal(new[] { "tel:13800000000" }, Host.Opened);
        }

        [Theory]
        [InlineData("app/coach/?iscoachmanager=true", "CoachMainPage", "/pageViews/app/coach/home.html?nojump=true", true)]
        [InlineData("app/coach/", "CoachMainPage", "/pageViews/app/coach/home.html?nojump=true", false)]
        [InlineData("app/sales/", "SalesMainPage", "/pageViews/app/sales/home.html?nojump=true", false)]
        [InlineData("app/member/", "MembersPage", "/pageViews/app/members/?from=app&n=", false)]
        [InlineData("index.html", "SalesMainPage", "/pageViews/app/sales/home.html?nojump=true", false)]
        public void LoginStartsOverOnThePageTheWebPageLeadsTo(string link, string page, string address, bool manager)
        {
            // login is set without a NavigationPage, so the first assertion checks that following
            // the link replaces MainPage with one.
            new Application { MainPage = new login() };

            Host.Link(Club + "/pageViews/" + link);

            Assert.IsType<NavigationPage>(Application.Current.MainPage);
            Assert.Equal(page, Shown);
            Assert.StartsWith(Club + address, Web);
            // Only the coach link carrying iscoachmanager=true should show the 管理 item.
            Assert.Equal(manager, Shows("管理"));
        }
    }
}
