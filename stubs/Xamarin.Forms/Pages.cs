// Stand-in for Xamarin.Forms' application and pages: Application.Current, navigation onto the NavigationPage
// that holds a page, the master-detail page and alerts, which the console device shows and answers.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public class Application
    {
        public Application() { Current = this; }

        public static Application Current { get; private set; }

        public Page MainPage { get; set; }
    }

    public interface INavigation
    {
        Task PushAsync(Page page);
        Task PushAsync(Page page, bool animated);
    }

    public class Page : VisualElement
    {
        internal NavigationPage Host;

        public string Title { get; set; }
        public IList<ToolbarItem> ToolbarItems { get; } = new List<ToolbarItem>();
        /// <summary>
        /// Null for a page not pushed onto a NavigationPage, unlike Xamarin.Forms, whose Navigation
        /// then exists but throws on PushAsync.
        /// </summary>
        public INavigation Navigation => Host;

        public Task DisplayAlert(string title, string message, string cancel) => Device.Alert(title, message, null, cancel);

        public Task<bool> DisplayAlert(string title, string message, string accept, string cancel) => Device.Alert(title, message, accept, cancel);
    }

    [ContentProperty("Content")]
    public class ContentPage : Page
    {
        public View Content { get; set; }

        internal override void Show(Screen screen) => Content?.Present(screen);
    }

    public class NavigationPage : Page, INavigation
    {
        internal readonly List<Page> Stack = new List<Page>();

        public NavigationPage(Page root) { PushAsync(root); }

        internal Page CurrentPage => Stack[Stack.Count - 1];

        public Task PushAsync(Page page) => PushAsync(page, true);

        public Task PushAsync(Page page, bool animated)
        {
            page.Host = this;
            Stack.Add(page);
            return Task.CompletedTask;
        }
    }

    public class MasterDetailPage : Page
    {
        public Page Master { get; set; }
        public Page Detail { get; set; }
        public bool IsPresented { get; set; }
    }
}
