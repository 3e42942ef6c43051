/*
 * Chooses the server at start-up: the first address in Setting.HostList whose blocking GET
 * succeeds becomes Setting.Host, and the start page is login, or NoServer when none answers.
 */
using System;
using System.Linq;
using System.Net.Http;
using AppSetting;
using Xamarin.Forms;
using ZalsaVel.Pages;

namespace ZalsaVel
{
    // The class the phone's host creates: the first server of Setting.HostList that answers becomes Setting.Host.
    public class App : Application
    {
        public App()
        {
            Setting.Host = Setting.HostList.FirstOrDefault(Answers);
            MainPage = Setting.Host == null ? (Page)new NoServer() : new login();
        }

        static bool Answers(string host)
        {
            try
            {
                using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) })
                {
                    // Blocks up to five seconds per host; timeouts and failed connections arrive
                    // wrapped in AggregateException, which the catch below counts as no answer.
                    return client.GetAsync(host).Result.IsSuccessStatusCode;
                }
            }
            catch (AggregateException)
            {
                return false;
            }
        }
    }
}
