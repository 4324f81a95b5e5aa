/*
 * Makes a new MainPage, the menu-and-detail page, the app's root page.
 */
using Gears.Views;
using Xamarin.Forms;

namespace Gears
{
    public class App : Application
    {
        public App()
        {
            MainPage = new MainPage();
        }
    }
}
