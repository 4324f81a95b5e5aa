/*
 * Contact page code-behind: the constructor fills two labels with fixed text once the XAML loads,
 * and a tap handler opens a mail link to the displayed address.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gears.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactUs : ContentPage
    {
        public ContactUs()
        {
            // Must come first, because the labels set below exist only after this call.
            InitializeComponent();
            caution.Text = "Caustion: This app is under Beta Testing.While we have meticulously tested the results obtained,"+
                " we cannot guarantee their accuracy. Suggestions, comments, and numer uno - \"BUG Reports\" are most welcome!"+
                "We would love to hear from you and will try our best to improve the app "+
                "in ways that better suit your usage style.\n\nStay Tuned!";
            email.Text = "feedback@mail.example";
		}

        void TapGestureRecognizer_Tapped(System.Object sender, System.EventArgs e)
        {
            // Device.OpenUri passes the mailto URI to the platform's mail handler.
            Device.OpenUri(new Uri("mailto:feedback@mail.example"));   
        }
    }
}
