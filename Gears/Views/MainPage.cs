/*
 * Shows the menu as Master and the current step's page, wrapped in a NavigationPage, as Detail,
 * starting on ItemsPage. NavigateFromMenu turns a MenuItemType value, given as an int, into a
 * newly built page for Detail, so a page reopened through the menu is always a new instance. An id
 * without a case leaves Detail unchanged. It returns a task that is already complete.
 */
using System.Threading.Tasks;
using Gears.Models;
using Xamarin.Forms;

namespace Gears.Views
{
    public class MainPage : MasterDetailPage
    {
        public MainPage()
        {
            Master = new MenuPage();
            Detail = new NavigationPage(new ItemsPage());
        }

        public Task NavigateFromMenu(int id)
        {
            switch (id)
            {
                case (int)MenuItemType.Step_1: Detail = new NavigationPage(new ItemsPage()); break;
                case (int)MenuItemType.Step_2: Detail = new NavigationPage(new Page1()); break;
                case (int)MenuItemType.Step_3: Detail = new NavigationPage(new Stress_calculation()); break;
                case (int)MenuItemType.Step_4: Detail = new NavigationPage(new Step3()); break;
                case (int)MenuItemType.Step_5: Detail = new NavigationPage(new gear_material()); break;
                case (int)MenuItemType.Step_6: Detail = new NavigationPage(new gear_material2()); break;
                case (int)MenuItemType.Step_7: Detail = new NavigationPage(new CentreDistance()); break;
                case (int)MenuItemType.Step_8: Detail = new NavigationPage(new KdKc()); break;
                case (int)MenuItemType.Step_9: Detail = new NavigationPage(new Step6()); break;
                case (int)MenuItemType.Step_10: Detail = new NavigationPage(new FormFactor()); break;
                case (int)MenuItemType.Step_11: Detail = new NavigationPage(new Step11()); break;
                case (int)MenuItemType.Result: Detail = new NavigationPage(new Result()); break;
                case (int)MenuItemType.About_Us: Detail = new NavigationPage(new AboutPage()); break;
                case (int)MenuItemType.Contact_Us: Detail = new NavigationPage(new ContactUs()); break;
            }
            // Hiding the menu after any id, known or not, brings Detail back into view; the
            // console device shows Master instead while IsPresented is true.
            IsPresented = false;
            return Task.CompletedTask;
        }
    }
}
