/*
 * Drives a page where the user picks a gear material, a steel type and a heat treatment and enters
 * seven material properties. Choosing a material fills six of the entry boxes from a fixed table
 * and decides which rows are shown and in what order the Completed key moves focus. Every choice
 * and value is written to two places: Gear, and Gear_form_data.Page5, which holds what this page
 * reloads from when it is built again. Page5 values that are double.NaN mean nothing was saved
 * yet. On submit the text is parsed and stored, then gear_material2 is pushed.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Gears.Models;
using Gear_form_data = Gears.Models.Gear_form_data;

namespace Gears.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class gear_material : ContentPage
    {

        /// <summary>
        /// Builds the page, restores saved input, applies defaults only where nothing was saved,
        /// then runs the three selection handlers once so Gear and Page5 hold the current indices
        /// even when no selection change event fires.
        /// </summary>
        public gear_material()
        {
            InitializeComponent();
            // This first restore runs before the handlers are attached, so setting the saved
            // picker indices here does not run the table fill or write back to Gear.
            afterAppearing();
            proceed.BackgroundColor = Color.FromHex("#6ba3ff");
            // The handlers are attached only after the first restore; from here on, a change of
            // SelectedIndex writes through to Gear and Page5.
            MaterialType.SelectedIndexChanged += MaterialType_SelectedIndexChanged;
            SteelType.SelectedIndexChanged += SteelType_SelectedIndexChanged;
            HeatTrtmnt.SelectedIndexChanged += HeatTrtmnt_SelectedIndexChanged;
            // double.Equals treats NaN as equal to itself, unlike ==, so this test really detects
            // an unsaved value; the default item set below also fires the handler that was just
            // attached.
            if (Gear_form_data.Page5.MaterialType1.Equals(double.NaN))
            {
                MaterialType.SelectedItem = "C.I Grade 20";
            }
            // Called directly because the selection may not have changed; the sender and event
            // arguments are ignored by the handler.
            MaterialType_SelectedIndexChanged(MaterialType, new ValueChangedEventArgs(0,0));
            if (Gear_form_data.Page5.SteelType1.Equals(double.NaN))
            {
                SteelType.SelectedItem = "Forged steel";
            }
            SteelType_SelectedIndexChanged(SteelType, new ValueChangedEventArgs(0,0));
            if (Gear_form_data.Page5.HeatTreatment1.Equals(double.NaN))
            {
                HeatTrtmnt.SelectedItem = "Normalised";
            }
            HeatTrtmnt_SelectedIndexChanged(HeatTrtmnt, new ValueChangedEventArgs(0,0));
            // The second restore puts saved property text back over the table values that the
            // material handler has just written, so the user's earlier edits win over the
            // defaults.
            afterAppearing();
            // Runs last, so the hours box always shows Pinion.Hrs, even when Page5 holds a saved
            // Hrs1.
            hrs.Text = Pinion.Hrs.ToString();
        }

        /// <summary>
        /// Copies every non-NaN value in Gear_form_data.Page5 into its entry box or picker; NaN
        /// fields leave the control as it is.
        /// </summary>
        public void afterAppearing()
        {
            if (!Gear_form_data.Page5.Yield_tensile_strength1.Equals(double.NaN))     //If its not null then use value from previous iteration to fill the textBox.
            {
                yts.Text = Gear_form_data.Page5.Yield_tensile_strength1.ToString();
            }
            if (!Gear_form_data.Page5.Ultimate_tensile_strength1.Equals(double.NaN))     //If its not null then use value from previous iteration to fill the textBox.
            {
                uts.Text = Gear_form_data.Page5.Ultimate_tensile_strength1.ToString();
            }
            if (!Gear_form_data.Page5.Crushing_strength1.Equals(double.NaN))     //If its not null then use value from previous iteration to fill the textBox.
            {
                crsh.Text = Gear_form_data.Page5.Crushing_strength1.ToString();
            }
            if (!Gear_form_data.Page5.Elasticity1.Equals(double.NaN))     //If its not null then use value from previous iteration to fill the textBox.
            {
                elstcty.Text = Gear_form_data.Page5.Elasticity1.ToString();
            }
            if (!Gear_form_data.Page5.Endurance1.Equals(double.NaN))     //If its not null then use value from previous iteration to fill the textBox.
            {
                endrns.Text = Gear_form_data.Page5.Endurance1.ToString();
            }
            if (!Gear_form_data.Page5.Bhn1.Equals(double.NaN))     //If its not null then use value from previous iteration to fill the textBox.
            {
                bhn.Text = Gear_form_data.Page5.Bhn1.ToString();
            }
            if (!Gear_form_data.Page5.Hrs1.Equals(double.NaN))     //If its not null then use value from previous iteration to fill the textBox.
            {
                hrs.Text = Gear_form_data.Page5.Hrs1.ToString();
            }
            // The saved indices are stored as doubles and cast back to int; a whole-number index
            // like 5.0 becomes 5.
            if (!Gear_form_data.Page5.MaterialType1.Equals(double.NaN))     //If its not null then use value from previous iteration to select the item.
            {
                MaterialType.SelectedIndex = (int)Gear_form_data.Page5.MaterialType1;
            }
            if (!Gear_form_data.Page5.SteelType1.Equals(double.NaN))     //If its not null then use value from previous iteration to select the item.
            {
                SteelType.SelectedIndex = (int)Gear_form_data.Page5.SteelType1;
            }
            if (!Gear_form_data.Page5.HeatTreatment1.Equals(double.NaN))     //If its not null then use value from previous iteration to select the item.
            {
                HeatTrtmnt.SelectedIndex = (int)Gear_form_data.Page5.HeatTreatment1;
            }
        }
        /// <summary>
        /// Stores the heat treatment index in both Gear and Page5; no other control depends on it.
        /// </summary>
        void HeatTrtmnt_SelectedIndexChanged(object sender, EventArgs e)
        {
            Gear.HeatTreatment1 = HeatTrtmnt.SelectedIndex;
            Gear_form_data.Page5.HeatTreatment1 = HeatTrtmnt.SelectedIndex;
        }

        /// <summary>
        /// Stores the steel type index in both Gear and Page5; the steel picker's row is shown or
        /// hidden by the material handler, not here.
        /// </summary>
        void SteelType_SelectedIndexChanged(object sender, EventArgs e)
        {
            Gear.SteelType1 = SteelType.SelectedIndex;
            Gear_form_data.Page5.SteelType1 = SteelType.SelectedIndex;
        }

        /// <summary>
        /// Records the material index, fills the property boxes from the table, then sets row
        /// visibility and the focus chain to match that material group.
        /// </summary>
        void MaterialType_SelectedIndexChanged(object sender, EventArgs e)
        {
            var current = MaterialType.SelectedIndex;
            Gear.MaterialType1 = current;
            Gear_form_data.Page5.MaterialType1 = current;
            // Only indices 0 to 14 have table rows; any other index, such as -1 for no selection,
            // leaves the text boxes unchanged.
            switch (current)
            {
                // Indices 0 to 3 and 13 to 14 set yield strength to "0", which matches the yield
                // row being hidden for those materials below.
                case 0:
                    yts.Text = "0";
                    uts.Text = "200";
                    crsh.Text = "720";
                    elstcty.Text = "100000";
                    endrns.Text = "90";
                    bhn.Text = "190";
                    break;
                case 1:
                    yts.Text = "0";
                    uts.Text = "250";
                    crsh.Text = "840";
                    elstcty.Text = "100000";
                    endrns.Text = "112";
                    bhn.Text = "200";
                    break;
                case 2:
                    yts.Text = "0";
                    uts.Text = "300";
                    crsh.Text = "960";
                    elstcty.Text = "100000";
                    endrns.Text = "135";
                    bhn.Text = "210";
                    break;
                case 3:
                    yts.Text = "0";
                    uts.Text = "350";
                    crsh.Text = "1080";
                    elstcty.Text = "100000";
                    endrns.Text = "160";
                    bhn.Text = "210";
                    break;
                // From index 4 on, elasticity is 200000 instead of 100000; for example index 5
                // gives yield 360, ultimate 630, crushing 720, endurance 297 and BHN 400.
                case 4:
                    yts.Text = "330";
                    uts.Text = "500";
                    crsh.Text = "660";
                    elstcty.Text = "200000";
                    endrns.Text = "277";
                    bhn.Text = "375";
                    break;
                case 5:
                    yts.Text = "360";
                    uts.Text = "630";
                    crsh.Text = "720";
                    elstcty.Text = "200000";
                    endrns.Text = "297";
                    bhn.Text = "400";
                    break;
                case 6:
                    yts.Text = "380";
                    uts.Text = "660";
                    crsh.Text = "760";
                    elstcty.Text = "200000";
                    endrns.Text = "310";
                    bhn.Text = "241";
                    break;
                case 7:
                    yts.Text = "400";
                    uts.Text = "720";
                    crsh.Text = "800";
                    elstcty.Text = "200000";
                    endrns.Text = "330";
                    bhn.Text = "265";
                    break;
                // Indices 8 to 14 set crushing strength to "0", but the crushing row stays visible
                // for them.
                case 8:
                    yts.Text = "600";
                    uts.Text = "800";
                    crsh.Text = "0";
                    elstcty.Text = "200000";
                    endrns.Text = "400";
                    bhn.Text = "230";
                    break;
                case 9:
                    yts.Text = "400";
                    uts.Text = "650";
                    crsh.Text = "0";
                    elstcty.Text = "200000";
                    endrns.Text = "280";
                    bhn.Text = "190";
                    break;
                case 10:
                    yts.Text = "1300";
                    uts.Text = "1550";
                    crsh.Text = "0";
                    elstcty.Text = "200000";
                    endrns.Text = "660";
                    bhn.Text = "445";
                    break;
                case 11:
                    yts.Text = "600";
                    uts.Text = "870";
                    crsh.Text = "0";
                    elstcty.Text = "200000";
                    endrns.Text = "425";
                    bhn.Text = "225";
                    break;
                case 12:
                    yts.Text = "260";
                    uts.Text = "500";
                    crsh.Text = "0";
                    elstcty.Text = "200000";
                    endrns.Text = "240";
                    bhn.Text = "140";
                    break;
                case 13:
                    yts.Text = "0";
                    uts.Text = "850";
                    crsh.Text = "0";
                    elstcty.Text = "200000";
                    endrns.Text = "415";
                    bhn.Text = "255";
                    break;
                case 14:
                    yts.Text = "0";
                    uts.Text = "800";
                    crsh.Text = "0";
                    elstcty.Text = "200000";
                    endrns.Text = "400";
                    bhn.Text = "240";
                    break;
            }
            // The steel type row is shown for indices 4 through 14, so for index 2 it is hidden
            // and for index 13 it is shown.
            if(current > 3 && current < 15)
            {
                steels.IsVisible = true;
            }
            else
            {
                steels.IsVisible = false;
            }
            // For this group the Completed chain starts at ultimate strength and skips the hidden
            // yield box: hrs, uts, crsh, elstcty, endrns, bhn, then the keyboard is dismissed.
            if ((current >= 0 && current < 4) || (current == 13) || (current == 14))
            {
                hrs.Completed += (s, e2) =>
                {
                    uts.Focus();
                };
                uts.Completed += (s, e2) =>
                {
                    crsh.Focus();
                };
                crsh.Completed += (s, e2) =>
                {
                    elstcty.Focus();
                };
                elstcty.Completed += (s, e2) =>
                {
                    endrns.Focus();
                };
                endrns.Completed += (s, e2) =>
                {
                    bhn.Focus();
                };
                bhn.Completed += (s, e2) =>
                {
                    bhn.Unfocus();
                };

                // Yield is the only row hidden in this group; the early return keeps the second
                // block from showing it again.
                yieldTensile.IsVisible = false;
                tensile.IsVisible = true;
                crushing.IsVisible = true;
                Elasticity.IsVisible = true;
                endurance.IsVisible = true;
                BHN.IsVisible = true;
                return;
            }
            // Indices 4 to 12 also show the yield box and insert it into the chain right after
            // hours; for indices outside 0 to 14, neither block runs and visibility stays as it
            // was.
            if((current>3 && current < 13))
            {
                hrs.Completed += (s, e2) =>
                {
                    yts.Focus();
                };
                yts.Completed += (s, e2) =>
                {
                    uts.Focus();
                };
                uts.Completed += (s, e2) =>
                {
                    crsh.Focus();
                };
                crsh.Completed += (s, e2) =>
                {
                    elstcty.Focus();
                };
                elstcty.Completed += (s, e2) =>
                {
                    endrns.Focus();
                };
                endrns.Completed += (s, e2) =>
                {
                    bhn.Focus();
                };
                bhn.Completed += (s, e2) =>
                {
                    bhn.Unfocus();
                };
                yieldTensile.IsVisible = true;
                tensile.IsVisible = true;
                crushing.IsVisible = true;
                Elasticity.IsVisible = true;
                endurance.IsVisible = true;
                BHN.IsVisible = true;
            }
        }
        /// <summary>
        /// Reads all seven entry boxes as numbers, stores them in Gear and Page5, and moves to the
        /// next page; if any parse fails, the user sees an alert and stays on this page.
        /// </summary>
        private async void submit_ClickedAsync(object sender, EventArgs e)
        {
            try
            {
                // Grows the button to 110% and back, 150 ms each way, and waits for this to finish
                // before reading any input.
                await proceed.ScaleTo(1.1, length: 150, easing: Easing.CubicInOut);
                await proceed.ScaleTo(1, length: 150, easing: Easing.CubicInOut);
                Gear.Yield_tensile_strength1 = Convert.ToDouble(yts.Text);
                Gear.Ultimate_tensile_strength1 = Convert.ToDouble(uts.Text);
                Gear.Crushing_strength = Convert.ToDouble(crsh.Text);
                Gear.Elasticity = Convert.ToDouble(elstcty.Text);
                Gear.Endurance = Convert.ToDouble(endrns.Text);
                Gear.Bhn = Convert.ToDouble(bhn.Text);
                Gear.Hrs = Convert.ToDouble(hrs.Text);
                // Page5 is written only after all seven Gear parses have succeeded, so a bad entry
                // never changes what the page reloads from.
                Gear_form_data.Page5.Yield_tensile_strength1 = Convert.ToDouble(yts.Text);
                Gear_form_data.Page5.Ultimate_tensile_strength1 = Convert.ToDouble(uts.Text);
                Gear_form_data.Page5.Crushing_strength1 = Convert.ToDouble(crsh.Text);
                Gear_form_data.Page5.Elasticity1 = Convert.ToDouble(elstcty.Text);
                Gear_form_data.Page5.Endurance1 = Convert.ToDouble(endrns.Text);
                Gear_form_data.Page5.Bhn1 = Convert.ToDouble(bhn.Text);
                Gear_form_data.Page5.Hrs1 = Convert.ToDouble(hrs.Text);
                // The true argument animates the push.
                await Navigation.PushAsync(new gear_material2(),true);
            }
            catch (Exception)
            {
                // One message covers every parse failure and does not name the box that caused it.
                await DisplayAlert("Exception", "Invalid value of a material property.", "Okay");
            }
        }
    }
}
