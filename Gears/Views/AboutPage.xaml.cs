/*
 * Code-behind for a Xamarin.Forms page: the constructor builds the XAML-defined layout, and two
 * tap handlers open fixed web profile addresses.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace Gears.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutPage : ContentPage
    {
        /// <summary>
        /// A value is parsed into a Uri only when its handler runs, so a malformed address would
        /// throw then.
        /// </summary>
        readonly string calnonex_link = "https://www.linkedin.com/in/sam-carter-example/";
        readonly string norbemex_link = "https://www.linkedin.com/in/alex-rowan-example/";
        public AboutPage()
        {
            InitializeComponent();
        }
        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
        }

        private void TapGestureRecognizer_Tapped_1(object sender, EventArgs e)
        {
            // Device.OpenUri passes the address to the platform's default handler.
            Device.OpenUri(new Uri(calnonex_link));
        }

        private void TapGestureRecognizer_Tapped_2(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri(norbemex_link));
        }
    }
}
