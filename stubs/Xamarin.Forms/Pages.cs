// Stand-in for Xamarin.Forms (no registry serves it), written from ZalsaVel's calls: the application and its pages.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public class Application
    {
        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public Page MainPage { get; set; }
    }

    public class Page : Element
    {
        public string Title { get; set; }
    }

    public class ContentPage : Page
    {
        View content;

        public View Content
        {
            get { return content; }
            set { (content = value).Parent = this; }
        }
    }

    public class NavigationPage : Page
    {
        readonly Stack<Page> stack = new Stack<Page>();

        public NavigationPage(Page root)
        {
            stack.Push(root);
        }

        public Page CurrentPage => stack.Peek();

        public Task PushAsync(Page page)
        {
            // The pushed page gets no Parent here and raises no Appearing, unlike Xamarin.Forms.
            stack.Push(page);
            return Task.CompletedTask;
        }

        // The root page stays.
        public Task<Page> PopAsync()
        {
            return Task.FromResult(stack.Count > 1 ? stack.Pop() : null);
        }
    }
}
