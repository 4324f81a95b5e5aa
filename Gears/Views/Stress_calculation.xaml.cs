/*
 * Shows an editable set of material properties for the pinion. The fields are prefilled either
 * from a per-material table or from values saved earlier. On submit it writes the parsed numbers
 * into both Models.Pinion and Models.Gear_form_data.Page3, then moves on to Step3. Page3 serves as
 * the page's memory: each of its properties uses double.NaN to mean nothing is saved yet, and
 * afterAppearing copies any non-NaN value back into the controls. The three pickers store their
 * SelectedIndex in both models on every change, and the material picker also rewrites the property
 * fields, toggles which rows are visible and wires the Return-key focus chain. Because the
 * material handler overwrites the text fields, the constructor has to restore saved values after
 * running it.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gears.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Stress_calculation : ContentPage
    {
        /// <summary>
        /// Order matters here: saved values are loaded, handlers are attached, defaults are chosen
        /// only when nothing was saved, each handler runs once so both models hold the current
        /// indices, and finally saved values are loaded again.
        /// </summary>
        public Stress_calculation()
        {
            InitializeComponent();
            // This first pass sets the saved picker indices before any handler is attached, so it
            // fires no SelectedIndexChanged logic.
            this.afterAppearing();
            proceed.BackgroundColor = Color.FromHex("#6ba3ff");
            MaterialType.SelectedIndexChanged += MaterialType_SelectedIndexChanged;
            SteelType.SelectedIndexChanged += SteelType_SelectedIndexChanged;
            HeatTrtmnt.SelectedIndexChanged += HeatTrtmnt_SelectedIndexChanged;
            // double.NaN.Equals(double.NaN) is true, unlike NaN == NaN, so this test does detect
            // the unsaved state; the default selection is applied only when no index was stored.
            if (Models.Gear_form_data.Page3.MaterialType1.Equals(double.NaN))
            {
                MaterialType.SelectedItem = "C.I Grade 20";
            }
            // Called directly rather than through the event, so it runs even when the selection
            // above did not change; with no selection the handler stores -1 in both models and
            // matches no table case.
            MaterialType_SelectedIndexChanged(MaterialType, new ValueChangedEventArgs(0, 0));
            if (Models.Gear_form_data.Page3.SteelType1.Equals(double.NaN))
            {
                SteelType.SelectedItem = "Forged steel";
            }
            SteelType_SelectedIndexChanged(SteelType, new ValueChangedEventArgs(0, 0));
            if (Models.Gear_form_data.Page3.HeatTreatment1.Equals(double.NaN))
            {
                HeatTrtmnt.SelectedItem = "Normalised";
            }
            HeatTrtmnt_SelectedIndexChanged(HeatTrtmnt, new ValueChangedEventArgs(0, 0));
            // The second pass puts saved property values back over the table values the material
            // handler just wrote, so earlier entries survive a revisit. While a property is still
            // NaN, the table value stays.
            this.afterAppearing();
        }
        /// <summary>
        /// Copies each saved Page3 value into its control and skips NaN entries, so an unsaved
        /// field keeps whatever it already shows. Picker indices are stored as doubles and cast
        /// back to int here.
        /// </summary>
        public void afterAppearing()
        {
            if(!Models.Gear_form_data.Page3.Yield_tensile_strength1.Equals(double.NaN))
            {
                yts.Text = Models.Gear_form_data.Page3.Yield_tensile_strength1.ToString();
            }
            if (!Models.Gear_form_data.Page3.Ultimate_tensile_strength1.Equals(double.NaN))
            {
                uts.Text = Models.Gear_form_data.Page3.Ultimate_tensile_strength1.ToString();
            }
            if (!Models.Gear_form_data.Page3.Crushing_strength1.Equals(double.NaN))
            {
                crsh.Text = Models.Gear_form_data.Page3.Crushing_strength1.ToString();
            }
            if (!Models.Gear_form_data.Page3.Elasticity1.Equals(double.NaN))
            {
                elstcty.Text = Models.Gear_form_data.Page3.Elasticity1.ToString();
            }
            if (!Models.Gear_form_data.Page3.Endurance1.Equals(double.NaN))
            {
                endrns.Text = Models.Gear_form_data.Page3.Endurance1.ToString();
            }
            if (!Models.Gear_form_data.Page3.Bhn1.Equals(double.NaN))
            {
                bhn.Text = Models.Gear_form_data.Page3.Bhn1.ToString();
            }
            if (!Models.Gear_form_data.Page3.Hrs1.Equals(double.NaN))
            {
                hrs.Text = Models.Gear_form_data.Page3.Hrs1.ToString();
            }
            // Once the handlers are attached, assigning an index that differs from the current one
            // raises SelectedIndexChanged. For the material picker, that reloads the table values
            // over the text restored just above.
            if (!Models.Gear_form_data.Page3.MaterialType1.Equals(double.NaN))
            {
                MaterialType.SelectedIndex = (int)Models.Gear_form_data.Page3.MaterialType1;
            }
            if (!Models.Gear_form_data.Page3.SteelType1.Equals(double.NaN))
            {
                SteelType.SelectedIndex = (int)Models.Gear_form_data.Page3.SteelType1;
            }
            if (!Models.Gear_form_data.Page3.HeatTreatment1.Equals(double.NaN))
            {
                HeatTrtmnt.SelectedIndex = (int)Models.Gear_form_data.Page3.HeatTreatment1;
            }
        }
        /// <summary>
        /// Stores the index, not the item text, in both models; -1 stands for no selection.
        /// </summary>
        private void HeatTrtmnt_SelectedIndexChanged(object sender, EventArgs e)
        {
            Models.Pinion.HeatTreatment1 = HeatTrtmnt.SelectedIndex;
            Models.Gear_form_data.Page3.HeatTreatment1 = HeatTrtmnt.SelectedIndex;
        }

        private void SteelType_SelectedIndexChanged(object sender, EventArgs e)
        {
            Models.Pinion.SteelType1 = SteelType.SelectedIndex;
            Models.Gear_form_data.Page3.SteelType1 = SteelType.SelectedIndex;
        }

        /// <summary>
        /// Stores the chosen index, then for each index from 0 to 14 overwrites every property
        /// field except hours with fixed table values given as strings. Indices outside that range,
        /// including -1, leave the fields untouched.
        /// </summary>
        private void MaterialType_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = MaterialType.SelectedIndex;
            Models.Pinion.MaterialType1 = index;
            Models.Gear_form_data.Page3.MaterialType1 = index;
            switch (index)
            {
                case 0:
                    {
                        // For indices 0 to 3, yield strength is written as "0" and its row is
                        // hidden further down, so submit still finds a number to parse for it.
                        yts.Text = "0";
                        uts.Text = "200";
                        crsh.Text = "720";
                        elstcty.Text = "100000";
                        endrns.Text = "90";
                        bhn.Text = "190";
                        break;
                    }
                case 1:
                    {
                        yts.Text = "0";
                        uts.Text = "250";
                        crsh.Text = "840";
                        elstcty.Text = "100000";
                        endrns.Text = "112";
                        bhn.Text = "200";
                        break;
                    }
                case 2:
                    {
                        yts.Text = "0";
                        uts.Text = "300";
                        crsh.Text = "960";
                        elstcty.Text = "100000";
                        endrns.Text = "135";
                        bhn.Text = "210";
                        break;
                    }
                case 3:
                    {
                        yts.Text = "0";
                        uts.Text = "350";
                        crsh.Text = "1080";
                        elstcty.Text = "100000";
                        endrns.Text = "160";
                        bhn.Text = "210";
                        break;
                    }
                case 4:
                    {
                        yts.Text = "330";
                        uts.Text = "500";
                        crsh.Text = "660";
                        elstcty.Text = "200000";
                        endrns.Text = "277";
                        bhn.Text = "375";
                        break;
                    }
                case 5:
                    {
                        yts.Text = "360";
                        uts.Text = "630";
                        crsh.Text = "720";
                        elstcty.Text = "200000";
                        endrns.Text = "297";
                        bhn.Text = "400";
                        break;
                    }
                case 6:
                    {
                        yts.Text = "380";
                        uts.Text = "660";
                        crsh.Text = "760";
                        elstcty.Text = "200000";
                        endrns.Text = "310";
                        bhn.Text = "241";
                        break;
                    }
                case 7:
                    {
                        yts.Text = "400";
                        uts.Text = "720";
                        crsh.Text = "800";
                        elstcty.Text = "200000";
                        endrns.Text = "330";
                        bhn.Text = "265";
                        break;
                    }
                // From index 8 on, crushing strength is written as "0", yet its row stays visible.
                case 8:
                    {
                        yts.Text = "600";
                        uts.Text = "800";
                        crsh.Text = "0";
                        elstcty.Text = "200000";
                        endrns.Text = "400";
                        bhn.Text = "230";
                        break;
                    }
                case 9:
                    {
                        yts.Text = "400";
                        uts.Text = "650";
                        crsh.Text = "0";
                        elstcty.Text = "200000";
                        endrns.Text = "280";
                        bhn.Text = "190";
                        break;
                    }
                case 10:
                    {
                        yts.Text = "1300";
                        uts.Text = "1550";
                        crsh.Text = "0";
                        elstcty.Text = "200000";
                        endrns.Text = "660";
                        bhn.Text = "445";
                        break;
                    }
                case 11:
                    {
                        yts.Text = "600";
                        uts.Text = "870";
                        crsh.Text = "0";
                        elstcty.Text = "200000";
                        endrns.Text = "425";
                        bhn.Text = "225";
                        break;
                    }
                case 12:
                    {
                        yts.Text = "260";
                        uts.Text = "500";
                        crsh.Text = "0";
                        elstcty.Text = "200000";
                        endrns.Text = "240";
                        bhn.Text = "140";
                        break;
                    }
                case 13:
                    {
                        yts.Text = "0";
                        uts.Text = "850";
                        crsh.Text = "0";
                        elstcty.Text = "200000";
                        endrns.Text = "415";
                        bhn.Text = "255";
                        break;
                    }
                case 14:
                    {
                        yts.Text = "0";
                        uts.Text = "800";
                        crsh.Text = "0";
                        elstcty.Text = "200000";
                        endrns.Text = "400";
                        bhn.Text = "240";
                        break;
                    }
            }
            // The steels row is shown for indices 4 to 14; any other index, including -1, hides
            // it.
            if (index > 3 && index < 15)
            {
                steels.IsVisible = true;
            }
            else
            {
                steels.IsVisible = false;
            }
            // Indices 0 to 3, 13 and 14 hide the yield strength row, so the Return-key chain goes
            // from hours straight to ultimate strength and skips the hidden field. Indices 4 to 12
            // include it. Any other index changes neither row visibility nor focus wiring.
            if ((index >= 0 && index < 4) || (index == 13 || index == 14))
            {
                // Each handler moves focus to the next property entry when Return is pressed; the
                // chain ends with bhn unfocusing itself.
                hrs.Completed += delegate
                {
                    uts.Focus();
                };
                uts.Completed += delegate
                {
                    crsh.Focus();
                };
                crsh.Completed += delegate
                {
                    elstcty.Focus();
                };
                elstcty.Completed += delegate
                {
                    endrns.Focus();
                };
                endrns.Completed += delegate
                {
                    bhn.Focus();
                };
                bhn.Completed += delegate
                {
                    bhn.Unfocus();
                };
                yieldTensile.IsVisible = false;
                tensile.IsVisible = true;
                crushing.IsVisible = true;
                Elasticity.IsVisible = true;
                endurance.IsVisible = true;
                BHN.IsVisible = true;
            }
            else if (index > 3 && index < 13)
            {
                // Same chain as above, with the yield strength entry inserted between hours and
                // ultimate strength.
                hrs.Completed += delegate
                {
                    yts.Focus();
                };
                yts.Completed += delegate
                {
                    uts.Focus();
                };
                uts.Completed += delegate
                {
                    crsh.Focus();
                };
                crsh.Completed += delegate
                {
                    elstcty.Focus();
                };
                elstcty.Completed += delegate
                {
                    endrns.Focus();
                };
                endrns.Completed += delegate
                {
                    bhn.Focus();
                };
                bhn.Completed += delegate
                {
                    bhn.Unfocus();
                };
                // Every property row is shown here, yield strength included.
                yieldTensile.IsVisible = true;
                tensile.IsVisible = true;
                crushing.IsVisible = true;
                Elasticity.IsVisible = true;
                endurance.IsVisible = true;
                BHN.IsVisible = true;
            }
        }
        /// <summary>
        /// Plays a short pulse animation, then parses every field and saves it. Any exception from
        /// the animation, the parsing or the navigation is caught and shown as one alert, and the
        /// page stays where it is.
        /// </summary>
        private async void submit_ClickedAsync(object sender, EventArgs e)
        {
            try
            {   
                // Grows the button to 110% over 150 ms, then shrinks it back over another 150 ms;
                // parsing starts only after both animations finish.
                await proceed.ScaleTo(1.1, 150, Easing.CubicInOut);
                await proceed.ScaleTo(1, 150, Easing.CubicInOut);
                Models.Pinion.Yield_tensile_strength1 = Convert.ToDouble(this.yts.Text);
                Models.Pinion.Ultimate_tensile_strength1 = Convert.ToDouble(this.uts.Text);
                Models.Pinion.Crushing_strength = Convert.ToDouble(this.crsh.Text);
                Models.Pinion.Elasticity = Convert.ToDouble(this.elstcty.Text);
                Models.Pinion.Endurance = Convert.ToDouble(this.endrns.Text);
                Models.Pinion.Bhn = Convert.ToDouble(this.bhn.Text);
                // Hours gets no table value, so on a first visit its text may still be unset, and
                // double.Parse then throws.
                Models.Pinion.Hrs = double.Parse(this.hrs.Text);
                // The same text is parsed again for Page3; these are the values afterAppearing
                // restores the next time this page is constructed.
                Models.Gear_form_data.Page3.Yield_tensile_strength1 = Convert.ToDouble(this.yts.Text);
                Models.Gear_form_data.Page3.Ultimate_tensile_strength1 = Convert.ToDouble(this.uts.Text);
                Models.Gear_form_data.Page3.Crushing_strength1 = Convert.ToDouble(this.crsh.Text);
                Models.Gear_form_data.Page3.Elasticity1 = Convert.ToDouble(this.elstcty.Text);
                Models.Gear_form_data.Page3.Endurance1 = Convert.ToDouble(this.endrns.Text);
                Models.Gear_form_data.Page3.Bhn1 = Convert.ToDouble(this.bhn.Text);
                Models.Gear_form_data.Page3.Hrs1 = Convert.ToDouble(this.hrs.Text);
                // Reached only when every field parsed; pushes Step3 with an animated transition.
                await Navigation.PushAsync(new Step3(), true);
            }
            catch(Exception)
            {
                // One fixed message covers every failure, so it does not say which field was
                // rejected.
                await DisplayAlert("Exception", "Invalid value of hours or a material property.", "Okay");
            }
        }
    }
}
