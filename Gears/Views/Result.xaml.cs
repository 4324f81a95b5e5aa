/*
 * Fills a results page once, at construction, from static values in Pinion and Data, each rounded
 * to three places by Calculator.RoundOff. Those values must already be computed before the page is
 * created, because later changes are not shown.
 */
using Gears.Models;
using Gears.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gears.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Result : ContentPage
    {
        private readonly int precision = 3;

        public Result()
        {
            InitializeComponent();

            // A hardness above 350 shows only the crushing-stress row; exactly 350 or below shows
            // only the bending-stress row.
            if (Pinion.Bhn > 350)
            {
                crushing_stress.Text = Calculator.RoundOff(Data.Crushing_stress, precision).ToString();
                crsh_stress.IsVisible = true;
                bend_stress.IsVisible = false;
            }
            else
            {
                bending_stress.Text = Calculator.RoundOff(Data.Bending_stress, precision).ToString();
                crsh_stress.IsVisible = false;
                bend_stress.IsVisible = true;
            }
            P_TEETH.Text = Calculator.RoundOff(Data.Teeth_num, precision).ToString();
            gear_thickness.Text = Calculator.RoundOff(Data.B, precision).ToString();
            teeth_num_gear.Text = Calculator.RoundOff(Data.Zg, precision).ToString();
            diameter_pinion.Text = Calculator.RoundOff(Data.Pinion_diameter1, precision).ToString();
            diameter_gear.Text = Calculator.RoundOff(Data.Gear_diameter, precision).ToString();
            // Derived here rather than read from Data: for example, a pinion diameter of 40 times
            // a ratio of 2.5 shows 100.
            wdiamter.Text = Calculator.RoundOff(Data.Pinion_diameter1 * Data.Ratio, precision).ToString();
        }
    }
}
