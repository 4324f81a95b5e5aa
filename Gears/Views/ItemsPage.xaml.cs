/*
 * Collects the first step of a gear calculation on a Xamarin.Forms page: gear type, pressure
 * angle, power and its unit, helix angle and its unit, and two of pinion RPM, gear RPM and gear
 * ratio. Each input goes to two stores. Gear_form_data.Page1 keeps the raw entries and indices,
 * with NaN meaning "never set", so the form can be refilled on a later visit. Data keeps converted
 * values (radians, scaled power) for the pages that follow. The constructor restores saved values,
 * attaches handlers and toggles controls to force events; the three checkbox handlers limit the
 * choice to two quantities; submit_ClickedAsync validates, derives the third quantity and opens
 * Page1.
 */
using Gears.Models;
using Gear_form_data = Gears.Models.Gear_form_data;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace Gears.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ItemsPage : ContentPage
    {
        Dictionary<int, NavigationPage> MenuPages = new Dictionary<int, NavigationPage>();
        public ItemsPage()
        {
            // If the XAML fails to load, the exception text is shown in an alert and construction
            // goes on, so every named control used below is touched whether or not it was created.
            try { InitializeComponent(); }
            catch (Exception e) { DisplayAlert("t", e.ToString(), "ok"); }
            // Runs before this page attaches its own SelectedItemChanged, TextChanged and
            // SelectedIndexChanged handlers, so restoring values here does not update Data; the
            // explicit calls and value toggles further down do that.
            afterAppearing();


            calculate.BackgroundColor = Color.FromHex("#6ba3ff");

            // Fire events to ensure UI update of respective radio group
            radiogrp.SelectedItemChanged += Radiogrp_SelectedItemChangedAsync;
            // Equals is used because double.Equals treats NaN as equal to NaN, while == is always
            // false for NaN. With no saved type, index 1 and then 0 raise two change events and
            // leave index 0, which hides the helix fields.
            if (Gear_form_data.Page1.Gear_type.Equals(Double.NaN))
            {
                radiogrp.SelectedIndex = 1;
                radiogrp.SelectedIndex = 0;
            }
            // Called directly so that Data.Gear_type and the helix visibility match the restored
            // index even when no change event fired. The async handler is not awaited, so a
            // fade-out can still be running when the constructor returns.
            Radiogrp_SelectedItemChangedAsync(null, null);

            radiogrp2.SelectedItemChanged += Radiogrp2_SelectedItemChanged;
            // With no saved pressure angle, index 0 and then 1 force two events and leave index 1,
            // which Radiogrp2_SelectedItemChanged maps to 20 degrees.
            if (Gear_form_data.Page1.P_angle1.Equals(Double.NaN))
            {
                radiogrp2.SelectedIndex = 0;
                radiogrp2.SelectedIndex = 1;
            }
            Radiogrp2_SelectedItemChanged(null, null);

            // The power entry's return-key behaviour is chosen only here, from the gear type
            // selected at construction: with type 0 it closes the keyboard, otherwise focus moves
            // on to the helix angle entry.
            if (radiogrp.SelectedIndex == 0)
            {
                power.ReturnType = ReturnType.Done;
                power.Completed += (s, e) => { power.Unfocus(); };
            }
            else
            {
                power.ReturnType = ReturnType.Next;
                power.Completed += (s, e) => { helix_angle.Focus(); };
            }

            helix_angle.Completed += (s, e) => { helix_angle.Unfocus(); };


            // Checking and then unchecking each option leaves all three unchecked, whatever state
            // the page had. The user must pick two quantities again on every visit, although
            // afterAppearing has already restored the RPM and ratio texts.
            op1.IsChecked = true;
            op1.IsChecked = false;
            op2.IsChecked = true;
            op2.IsChecked = false;
            op3.IsChecked = true;
            op3.IsChecked = false;


            // These handlers are attached after the restored text and indices are in place, so
            // that the forced changes below reach them.
            power.TextChanged += Power_TextChanged;
            helix_angle.TextChanged += Helix_angle_TextChanged;
            AngleUnith.SelectedIndexChanged += AngleUnith_SelectedIndexChanged;
            PowerUnit.SelectedIndexChanged += PowerUnit_SelectedIndexChanged;


            // Fire events to ensure UI update of respective items
            power.Text = "1";
            // TextChanged fires only when the text really changes, and the entry may already hold
            // the restored value. Setting "1" and then "2" guarantees at least one event. For
            // example, with a saved power of 2, "1"→"2" sets Data.Pwr, and the final "2" changes
            // nothing.
            power.Text = "2";
            power.Text = Gear_form_data.Page1.Pwr.Equals(Double.NaN) ? "" : Gear_form_data.Page1.Pwr.ToString();
            helix_angle.Text = "1";
            helix_angle.Text = "2";
            helix_angle.Text = Gear_form_data.Page1.H_angle1.Equals(Double.NaN) ? "" : Gear_form_data.Page1.H_angle1.ToString();

            // With no saved unit, the index goes from 0 to 1 so that
            // PowerUnit_SelectedIndexChanged runs and stores index 1. set_power_unit treats index
            // 1 as unscaled.
            if (Gear_form_data.Page1.Pwr_unit.Equals(Double.NaN))
            {
                PowerUnit.SelectedItem = "KiloWatt (kW)";
                PowerUnit.SelectedIndex = 0;
                PowerUnit.SelectedIndex = 1;
            }

            // With no saved unit, the index goes from 1 to 0. Index 0 is the branch that
            // set_helix_angle converts from degrees to radians.
            if (Gear_form_data.Page1.Hangle_unit.Equals(Double.NaN))
            {
                AngleUnith.SelectedItem = "Degrees";
                AngleUnith.SelectedIndex = 1;
                AngleUnith.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Stores the raw index for refilling the form and the angle in radians for the
        /// calculation: index 0 gives 14.5π/180 ≈ 0.2531, and any other index gives 20π/180 ≈
        /// 0.3491.
        /// </summary>
        private void Radiogrp2_SelectedItemChanged(object sender, EventArgs e)
        {
            Gear_form_data.Page1.P_angle1 = radiogrp2.SelectedIndex;
            Data.P_angle1 = radiogrp2.SelectedIndex == 0 ? Math.PI * 14.5 / 180 : Math.PI * 20 / 180;
        }

        /// <summary>
        /// Index 1 shows the helix angle fields, and any other index hides them. Fade-ins are not
        /// awaited and IsVisible is set at once, so the fields appear while their opacity rises.
        /// Fade-outs run one after the other, label then grid, for about 1.5 s in total, and only
        /// then is visibility turned off.
        /// </summary>
        private async void Radiogrp_SelectedItemChangedAsync(object sender, EventArgs e)
        {
            Data.Gear_type = radiogrp.SelectedIndex;
            Gear_form_data.Page1.Gear_type = radiogrp.SelectedIndex;
            if (Data.Gear_type == 1)
            {
                _ = hangle_label.FadeTo(1, 750);
                hangle_label.IsVisible = true;
                _ = helix_grid.FadeTo(1, 750);
                helix_grid.IsVisible = true;
            }
            else
            {
                await hangle_label.FadeTo(0, 750);
                await helix_grid.FadeTo(0, 750);
                hangle_label.IsVisible = false;
                helix_grid.IsVisible = false;
            }
        }

        /// <summary>
        /// Records the new unit index, then recomputes Data.Pwr from the current text so the stored
        /// power always matches the unit on screen.
        /// </summary>
        private void PowerUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            Gear_form_data.Page1.Pwr_unit = PowerUnit.SelectedIndex;
            set_power_unit();
        }

        /// <summary>
        /// Records the unit index, then recomputes Data.H_angle1 from the current text in the new
        /// unit.
        /// </summary>
        private void AngleUnith_SelectedIndexChanged(object sender, EventArgs e)
        {
            Gear_form_data.Page1.Hangle_unit = AngleUnith.SelectedIndex;
            set_helix_angle();
        }

        private void Helix_angle_TextChanged(object sender, TextChangedEventArgs e)
        {
            set_helix_angle();
        }

        void set_helix_angle()
        {
            try
            {
                switch (AngleUnith.SelectedIndex)
                {
                    case 0:
                        Data.H_angle1 = Convert.ToDouble(helix_angle.Text) * Math.PI / 180; break;
                    case 1:
                        Data.H_angle1 = Convert.ToDouble(helix_angle.Text); break;
                    default:
                        Data.H_angle1 = Convert.ToDouble(helix_angle.Text); break;
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Each keystroke recomputes Data.Pwr with the unit currently selected.
        /// </summary>
        private void Power_TextChanged(object sender, TextChangedEventArgs e)
        {
            set_power_unit();
        }

        /// <summary>
        /// Scales the typed power by unit index: 0 divides by 1000 (1500 → 1.5), 1 keeps the value,
        /// 2 multiplies by 1000 (1.5 → 1500) and 3 multiplies by 0.7457 (10 → 7.457). If the text
        /// does not parse, Data.Pwr is left unchanged.
        /// </summary>
        void set_power_unit()
        {
            try
            {
                switch (PowerUnit.SelectedIndex)
                {
                    case 0:
                        Data.Pwr = Convert.ToDouble(power.Text) / 1000; break;
                    case 1:
                        Data.Pwr = Convert.ToDouble(power.Text); break;
                    case 2:
                        Data.Pwr = Convert.ToDouble(power.Text) * 1000; break;
                    case 3:
                        Data.Pwr = Convert.ToDouble(power.Text) * 0.7457; break;
                    default:
                        Data.Pwr = Convert.ToDouble(power.Text); break;
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Works in three stages, each of which stops with an alert on bad input: save the raw
        /// power and helix angle, read the chosen pair of speed quantities and derive the third,
        /// then animate the button and navigate. Data.Pwr and Data.H_angle1 are not set here,
        /// because the TextChanged handlers already keep them current.
        /// </summary>
        async public void submit_ClickedAsync(object sender, EventArgs e)
        {
            try
            {
                // The unscaled text value is saved so the form can show it again. The helix angle
                // is saved only for gear type 1, so a spur-type entry can hold any text.
                Gear_form_data.Page1.Pwr = double.Parse(power.Text);
                if (Data.Gear_type == 1)
                {
                    Gear_form_data.Page1.H_angle1 = double.Parse(helix_angle.Text);
                }
            }
            catch (Exception)
            {
                await DisplayAlert("Exception", "Invalid value of power or helix angle.", "Okay");
                return;
            }
            try
            {
                // Page1_nav_check records which pair was entered: 0 for pinion and gear RPM, 1 for
                // pinion RPM and ratio, 2 for gear RPM and ratio. Example: pinion 1200 and gear
                // 400 give Ratio 3; pinion 1200 with ratio 3 gives gear 400; gear 400 with ratio 3
                // gives pinion 1200.
                if (op1.IsChecked && op2.IsChecked)
                {
                    Data.Page1_nav_check = 0;
                    Data.P_rpm1 = double.Parse(prpm.Text);
                    Data.G_rpm1 = double.Parse(grpm.Text);
                    Gear_form_data.Page1.P_rpm1 = Convert.ToDouble(prpm.Text);
                    Gear_form_data.Page1.G_rpm1 = Convert.ToDouble(grpm.Text);
                    // Double division by a zero gear RPM or ratio gives Infinity or NaN and does
                    // not throw, so such a value gets past the catch below.
                    Data.Ratio = Data.P_rpm1 / Data.G_rpm1;
                }
                else if (op1.IsChecked && op3.IsChecked)
                {
                    Data.P_rpm1 = double.Parse(prpm.Text);
                    Data.Ratio = double.Parse(grr.Text);
                    Gear_form_data.Page1.P_rpm1 = Convert.ToDouble(prpm.Text);
                    Gear_form_data.Page1.Ratio = Convert.ToDouble(grr.Text);
                    Data.Page1_nav_check = 1;
                    Data.G_rpm1 = Data.P_rpm1 / Data.Ratio;
                }
                else if (op2.IsChecked && op3.IsChecked)
                {
                    Data.G_rpm1 = double.Parse(grpm.Text);
                    Data.Ratio = double.Parse(grr.Text);
                    Gear_form_data.Page1.G_rpm1 = Convert.ToDouble(grpm.Text);
                    Gear_form_data.Page1.Ratio = Convert.ToDouble(grr.Text);
                    Data.Page1_nav_check = 2;
                    Data.P_rpm1 = Data.G_rpm1 * Data.Ratio;
                }
                else
                {
                    await DisplayAlert("Exception", "Choose two of Pinion RPM, Gear RPM and Gear Ratio.", "Okay");
                    return;
                }
            }
            catch (Exception)
            {
                await DisplayAlert("Exception", "Invalid value of rpm or ratio.", "Okay");
                return;
            }
            try
            {
                // The button grows to 110% and shrinks back over 150 ms each before Page1 is
                // pushed. Any exception from the animation or the navigation is swallowed and no
                // alert is shown.
                await calculate.ScaleTo(1.1, 150, Easing.CubicInOut);
                await calculate.ScaleTo(1, 150, Easing.CubicInOut);
                await Navigation.PushAsync(new Page1(), true);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Copies each saved value that is not NaN back into its control. Indices are stored as
        /// doubles and cast to int. Each value is restored on its own, so a partly filled record
        /// restores only the fields it has.
        /// </summary>
        public void afterAppearing()
        {
            if (!Gear_form_data.Page1.Gear_type.Equals(Double.NaN))
            {
                radiogrp.SelectedIndex = (int)Gear_form_data.Page1.Gear_type;
            }

            if (!Gear_form_data.Page1.Pwr.Equals(Double.NaN))
            {
                power.Text = Gear_form_data.Page1.Pwr.ToString();
            }

            if (!Gear_form_data.Page1.Pwr_unit.Equals(Double.NaN))
            {
                PowerUnit.SelectedIndex = (int)Gear_form_data.Page1.Pwr_unit;
            }

            if (!Gear_form_data.Page1.G_rpm1.Equals(Double.NaN))
            {
                grpm.Text = Gear_form_data.Page1.G_rpm1.ToString();
            }

            if (!Gear_form_data.Page1.P_rpm1.Equals(Double.NaN))
            {
                prpm.Text = Gear_form_data.Page1.P_rpm1.ToString();
            }

            if (!Gear_form_data.Page1.Ratio.Equals(Double.NaN))
            {
                grr.Text = Gear_form_data.Page1.Ratio.ToString();
            }

            if (!Gear_form_data.Page1.P_angle1.Equals(Double.NaN))
            {
                radiogrp2.SelectedIndex = (int)Gear_form_data.Page1.P_angle1;
            }

            if (!Gear_form_data.Page1.H_angle1.Equals(Double.NaN))
            {
                helix_angle.Text = Gear_form_data.Page1.H_angle1.ToString();
            }

            if (!Gear_form_data.Page1.Hangle_unit.Equals(Double.NaN))
            {
                AngleUnith.SelectedIndex = (int)Gear_form_data.Page1.Hangle_unit;
            }
        }

        /// <summary>
        /// Keeps at most two of the three options active while driving the gear RPM field. When op2
        /// is checked alongside one other box, the remaining box is disabled. If both others are
        /// already checked, this check is undone and op2 is disabled. Unchecking op2 while fewer
        /// than two others are checked re-enables all three and hides the field. If both others
        /// stay checked, only the colours are refreshed.
        /// </summary>
        async void op2_CheckedChangedAsync(object sender, EventArgs eventArgs)
        {
            if (op2.IsChecked == true)
            {
                if (op1.IsChecked == false && op3.IsChecked == false)
                {
                    op1.IsEnabled = true;
                    op2.IsEnabled = true;
                    op3.IsEnabled = true;
                    _ = gear_rpm.FadeTo(1, 750);
                    gear_rpm.IsVisible = true;
                }

                else if (op1.IsChecked == true && op3.IsChecked == false)
                {
                    op3.IsEnabled = false;
                    _ = gear_rpm.FadeTo(1, 750);
                    gear_rpm.IsVisible = true;
                }

                else if (op3.IsChecked == true && op1.IsChecked == false)
                {
                    op1.IsEnabled = false;
                    _ = gear_rpm.FadeTo(1, 750);
                    gear_rpm.IsVisible = true;
                }

                else if (op1.IsChecked == true && op3.IsChecked == true)
                {
                    op2.IsChecked = false;
                    op2.IsEnabled = false;
                    // The awaited fade delays both the hiding and UpdateColors by 750 ms, so the
                    // disabled colour appears only after the field has faded out.
                    await gear_rpm.FadeTo(0, 750);
                    gear_rpm.IsVisible = false;
                }
            }
            else
            {
                if (op1.IsChecked == false || op3.IsChecked == false)
                {
                    op1.IsEnabled = true;
                    op2.IsEnabled = true;
                    op3.IsEnabled = true;
                    await gear_rpm.FadeTo(0, 750);
                    gear_rpm.IsVisible = false;
                }

                else if (op1.IsChecked == true && op3.IsChecked == false)
                {
                    op2.IsEnabled = true;
                    op3.IsEnabled = true;
                    await gear_rpm.FadeTo(0, 750);
                    gear_rpm.IsVisible = false;
                }

                else if (op3.IsChecked == true && op1.IsChecked == false)
                {
                    op1.IsEnabled = true;
                    op2.IsEnabled = true;
                    await gear_rpm.FadeTo(0, 750);
                    gear_rpm.IsVisible = false;
                }
            }
            UpdateColors();
        }

        /// <summary>
        /// Follows the same two-of-three rule as op2_CheckedChangedAsync, but for op3. It drives
        /// the gear ratio field and shows or hides the ratio label together with it.
        /// </summary>
        async void op3_CheckedChangedAsync(object sender, EventArgs eventArgs)
        {
            if (op3.IsChecked == true)
            {
                if (op1.IsChecked == false && op2.IsChecked == false)
                {
                    op1.IsEnabled = true;
                    op2.IsEnabled = true;
                    op3.IsEnabled = true;
                    _ = gear_reduce.FadeTo(1, 750);
                    gear_reduce.IsVisible = true;
                    grear_reduce_label.IsVisible = true;
                }

                else if (op1.IsChecked == true && op2.IsChecked == false)
                {
                    op2.IsEnabled = false;
                    _ = gear_reduce.FadeTo(1, 750);
                    gear_reduce.IsVisible = true;
                    grear_reduce_label.IsVisible = true;
                }

                else if (op2.IsChecked == true && op1.IsChecked == false)
                {
                    op1.IsEnabled = false;
                    _ = gear_reduce.FadeTo(1, 750);
                    gear_reduce.IsVisible = true;
                    grear_reduce_label.IsVisible = true;
                }

                else if (op1.IsChecked == true && op2.IsChecked == true)
                {
                    // op1 and op2 are both already checked, so this third choice is reverted and
                    // locked until one of them is unchecked.
                    op3.IsChecked = false;
                    op3.IsEnabled = false;
                    await gear_reduce.FadeTo(0, 750);
                    gear_reduce.IsVisible = false;
                    grear_reduce_label.IsVisible = false;
                }
            }
            else
            {
                if (op1.IsChecked == false || op2.IsChecked == false)
                {
                    op1.IsEnabled = true;
                    op2.IsEnabled = true;
                    op3.IsEnabled = true;
                    await gear_reduce.FadeTo(0, 750);
                    gear_reduce.IsVisible = false;
                    grear_reduce_label.IsVisible = false;
                }

                else if (op1.IsChecked == true && op2.IsChecked == false)
                {
                    op2.IsEnabled = true;
                    op3.IsEnabled = true;
                    await gear_reduce.FadeTo(0, 750);
                    gear_reduce.IsVisible = false;
                    grear_reduce_label.IsVisible = false;
                }

                else if (op2.IsChecked == true && op1.IsChecked == false)
                {
                    op1.IsEnabled = true;
                    op3.IsEnabled = true;
                    await gear_reduce.FadeTo(0, 750);
                    gear_reduce.IsVisible = false;
                    grear_reduce_label.IsVisible = false;
                }
            }

            UpdateColors();
        }

        /// <summary>
        /// Applies the same two-of-three rule for op1 and drives the pinion RPM field.
        /// </summary>
        async void op1_CheckChangedAsync(object sender, EventArgs e)
        {

            if (op1.IsChecked == true)
            {
                if (op2.IsChecked == false && op3.IsChecked == false)
                {
                    op1.IsEnabled = true;
                    op2.IsEnabled = true;
                    op3.IsEnabled = true;
                    _ = pinion_rpm.FadeTo(1, 750);
                    pinion_rpm.IsVisible = true;
                }

                else if (op2.IsChecked == true && op3.IsChecked == false)
                {
                    op3.IsEnabled = false;
                    _ = pinion_rpm.FadeTo(1, 750);
                    pinion_rpm.IsVisible = true;
                }

                else if (op3.IsChecked == true && op2.IsChecked == false)
                {
                    op2.IsEnabled = false;
                    _ = pinion_rpm.FadeTo(1, 750);
                    pinion_rpm.IsVisible = true;
                }
                else if (op2.IsChecked == true && op3.IsChecked == true)
                {
                    // op2 and op3 already form the pair, so op1 is unchecked and disabled again.
                    op1.IsChecked = false;
                    op1.IsEnabled = false;
                    await pinion_rpm.FadeTo(0, 750);
                    pinion_rpm.IsVisible = false;
                }
            }
            else
            {
                if (op2.IsChecked == false || op3.IsChecked == false)
                {
                    op1.IsEnabled = true;
                    op2.IsEnabled = true;
                    op3.IsEnabled = true;
                    await pinion_rpm.FadeTo(0, 750);
                    pinion_rpm.IsVisible = false;
                }

                else if (op2.IsChecked == true && op3.IsChecked == false)
                {
                    op1.IsEnabled = true;
                    op3.IsEnabled = true;
                    await pinion_rpm.FadeTo(0, 750);
                    pinion_rpm.IsVisible = false;
                }

                else if (op3.IsChecked == true && op2.IsChecked == false)
                {
                    op1.IsEnabled = true;
                    op2.IsEnabled = true;
                    await pinion_rpm.FadeTo(0, 750);
                    pinion_rpm.IsVisible = false;
                }
            }

            UpdateColors();
        }

        /// <summary>
        /// The enabled state is applied first and the checked state second, and the checked step
        /// sets only the box background. So a disabled but checked box shows a green box with
        /// light-gray border and text. An enabled unchecked box shows a white box, a green border
        /// and black text.
        /// </summary>
        void UpdateColors()
        {
            if (op1.IsEnabled == false)
            {
                disabled_checkbox_color(ref op1);
            }
            else
            {
                enabled_checkbox_color(ref op1);
            }

            if (op2.IsEnabled == false)
            {
                disabled_checkbox_color(ref op2);
            }
            else
            {
                enabled_checkbox_color(ref op2);
            }

            if (op3.IsEnabled == false)
            {
                disabled_checkbox_color(ref op3);
            }
            else
            {
                enabled_checkbox_color(ref op3);
            }

            if (op1.IsChecked == false)
            {
                unchecked_checkbox_color(ref op1);
            }
            else
            {
                checked_checkbox_color(ref op1);
            }

            if (op2.IsChecked == false)
            {
                unchecked_checkbox_color(ref op2);
            }
            else
            {
                checked_checkbox_color(ref op2);
            }

            if (op3.IsChecked == false)
            {
                unchecked_checkbox_color(ref op3);
            }
            else
            {
                checked_checkbox_color(ref op3);
            }
        }

        /// <summary>
        /// Enabled look: green box and border with black text. The box background may then be
        /// replaced by the checked step in UpdateColors.
        /// </summary>
        void enabled_checkbox_color(ref Plugin.InputKit.Shared.Controls.CheckBox chkbx)
        {
            chkbx.BoxBackgroundColor = Color.Green;
            chkbx.BorderColor = Color.Green;
            chkbx.TextColor = Color.Black;
        }

        /// <summary>
        /// Disabled look: box, border and text all light gray. The box background can still become
        /// green if the box is checked.
        /// </summary>
        void disabled_checkbox_color(ref Plugin.InputKit.Shared.Controls.CheckBox chkbx)
        {
            chkbx.BoxBackgroundColor = Color.LightGray;
            chkbx.BorderColor = Color.LightGray;
            chkbx.TextColor = Color.LightGray;
        }

        /// <summary>
        /// Sets only the box fill, leaving the border and text colours chosen by the enabled step
        /// unchanged.
        /// </summary>
        void checked_checkbox_color(ref Plugin.InputKit.Shared.Controls.CheckBox chkbx)
        {
            chkbx.BoxBackgroundColor = Color.Green;
        }

        /// <summary>
        /// Sets only the box fill to white; the border and text keep their colours from the enabled
        /// step.
        /// </summary>
        void unchecked_checkbox_color(ref Plugin.InputKit.Shared.Controls.CheckBox chkbx)
        {
            chkbx.BoxBackgroundColor = Color.White;
        }
    }
}
