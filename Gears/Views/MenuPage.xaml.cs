/*
 * Builds the side menu's fixed list of entries and passes each user selection to the app's main
 * page for navigation. The constructor fills the list view and marks the first entry as selected.
 * On every later selection, it converts the entry's enum id to an int and passes it to
 * NavigateFromMenu.
 */
using System;
using System.Collections.Generic;
using Gears.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gears.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuPage
    {
        List<HomeMenuItem> menuItems;
        /// <summary>
        /// Read from Application.Current.MainPage at each access, so navigation targets whatever
        /// main page is current when the user selects an entry.
        /// </summary>
        MainPage RootPage { get => Application.Current.MainPage as MainPage; }

        public MenuPage()
        {
            InitializeComponent();

            // Display order follows this list, and only Id is read when navigating.
            menuItems = new List<HomeMenuItem>
            {
                new HomeMenuItem {Id = MenuItemType.Step_1, Title="Input" }
                , new HomeMenuItem { Id = MenuItemType.Step_2, Title = "Steps 2, 3, 4" }
                , new HomeMenuItem { Id = MenuItemType.Step_3, Title = "Step 4.1" }
                , new HomeMenuItem { Id = MenuItemType.Step_4, Title = "Step 4.2" }
                , new HomeMenuItem { Id = MenuItemType.Step_5, Title = "Step 4.3" }
                , new HomeMenuItem { Id = MenuItemType.Step_6, Title = "Step 4.4" }
                , new HomeMenuItem { Id = MenuItemType.Step_7, Title = "Steps 5, 6, 7" }
                , new HomeMenuItem { Id = MenuItemType.Step_8, Title = "Step 8.1" }
                , new HomeMenuItem { Id = MenuItemType.Step_9, Title = "Step 8.2" }
                , new HomeMenuItem { Id = MenuItemType.Step_10, Title = "Steps 9, 10, 11" }
                , new HomeMenuItem { Id = MenuItemType.Step_11, Title = "Step 12" }
                , new HomeMenuItem { Id = MenuItemType.Result, Title="Result" }
                , new HomeMenuItem { Id = MenuItemType.About_Us, Title="About Us" }
                , new HomeMenuItem { Id = MenuItemType.Contact_Us, Title="Contact Us" }
            };

            ListViewMenu.ItemsSource = menuItems;
            // This is set before the handler is attached, so the preselection does not trigger
            // navigation.
            ListViewMenu.SelectedItem = menuItems[0];
            ListViewMenu.ItemSelected += async (sender, e) =>
            {
                // Clearing the selection raises the event with null, and returning here avoids
                // reading Id from a null item.
                if (e.SelectedItem == null)
                    return;

                var id = (int)((HomeMenuItem)e.SelectedItem).Id;
                await RootPage.NavigateFromMenu(id);
            };
        }
    }
}
