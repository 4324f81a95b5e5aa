/*
 * Code-behind for a page that derives the Kd and Kc factors from a quality slider, an input value
 * zi, a gear position, a tooth form and a load type. Each change is written to the shared static
 * Data fields, recomputed through Calculator, shown in labels, and mirrored into
 * Gear_form_data.Page8. Page8 holds the saved page state, with NaN marking a value that has never
 * been set. The constructor first restores that state, then attaches the handlers, and then forces
 * each handler to run once so every label is filled. Proceeding pushes Step6, but only when a
 * manually typed Kd parses.
 */
using System;
using Xamarin.Forms.Xaml;
using Plugin.InputKit.Shared.Controls;
using Xamarin.Forms;
using Gears.Services;
using Gears.Models;
using Gear_form_data = Gears.Models.Gear_form_data;

namespace Gears.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class KdKc : ContentPage
    {
        public KdKc()
        {
            InitializeComponent();
            // Runs before the slider and radio-group handlers below are attached, so the restored
            // values fill the controls without those handlers recomputing anything yet.
            afterAppearing();
            // Pressing Completed moves focus along sliderval, then kd_manual, then zi; the last
            // Completed just drops focus.
            sliderval.Completed += (s, e2) =>
            {
                kd_manual.Focus();
            };
            kd_manual.Completed += (s, e2) =>
            {
                zi.Focus();
            };
            zi.Completed += (s, e2) =>
            {
                zi.Unfocus();
            };
            // Equals, unlike ==, treats NaN as equal to NaN, so this test is true only while no
            // load type has been saved.
            if (Gear_form_data.Page8.Load_type.Equals(double.NaN))
            {
                // Stepping through index 1 makes sure a selection-change event is raised for index
                // 0 even when 0 was already selected.
                phi.SelectedIndex = 1;
                phi.SelectedIndex = 0;
            }
            proceed.BackgroundColor = Color.FromHex("#6ba3ff");
            // The face width is the centre distance times zi, and the ratio divides that width by
            // the pinion diameter; for example 200 × 0.3 = 60, then 60 / 50 = 1.2. A zero diameter
            // gives infinity rather than an exception.
            Data.B = Data.CentreDistance * Data.Zi;
            Gear_form_data.Page8.B = Data.CentreDistance * Data.Zi;
            Data.R = Data.B / Data.Pinion_diameter1;
            Gear_form_data.Page8.R = Data.B / Data.Pinion_diameter1;

            zi.Text = Calculator.RoundOff(Data.Zi, precision).ToString();
            b.Text = Calculator.RoundOff(Data.B, precision).ToString();
            r.Text = Calculator.RoundOff(Data.R, precision).ToString();
            // Page8 keeps the rounded zi while Data.Zi keeps the full value.
            Gear_form_data.Page8.Zi = Calculator.RoundOff(Data.Zi, precision);
            slider.ValueChanged += slider_ValueChanged;
            slider.MinimumTrackColor = Color.Green;
            slider.MaximumTrackColor = Color.FromRgb(211, 211, 211);
            slider.ThumbColor = Color.Green;
            // Moving to 8, then 6, then back guarantees ValueChanged fires with the original
            // quality. For quality 8, the first set may not fire, but 6 and then 8 do; for quality
            // 6, the move from 8 to 6 fires with 6.
            double quality = slider.Value;
            slider.Value = 8;
            slider.Value = 6;
            slider.Value = quality;
            // Only the spur branch reads the pinion velocity. A velocity that is exactly 0 gets
            // the initial-guess text. Any value in (0, 1), any value above 25, or any negative
            // value falls through to the hidden label.
            if (Data.Gear_type == 0)
            {
                if (Data.Pinion_velocity1.CompareTo(0) == 0)
                {
                    recommendation.Text = "Initial guess of zi is recommended to be 0.34";
                }
                else if (Data.Pinion_velocity1.CompareTo(1) >= 0 && Data.Pinion_velocity1.CompareTo(3)<0)
                {
                    recommendation.Text = "zi should be upto 1.0 as Pinion Velocity lies in the interval [1,3) m/s";
                }
                else if(Data.Pinion_velocity1.CompareTo(3)>=0 && Data.Pinion_velocity1.CompareTo(8)<0)
                {
                    recommendation.Text = "zi should be upto 0.6 as Pinion Velocity lies in the interval [3,8) m/s";
                }
                else if(Data.Pinion_velocity1.CompareTo(8) >= 0 && Data.Pinion_velocity1.CompareTo(25) <= 0)
                {
                    recommendation.Text = "zi should be upto 0.3 as Pinion Velocity lies in the interval [8,25) m/s";
                }
                else
                {
                    recommendation.Text = "";
                    recommendation.IsVisible = false;

                }
            }
            else
            {
                recommendation.Text = "Values between 0.2 to 0.6 are recommended for Helical Gears.";
            }

            // The saved tooth form is captured first, because the radio-group handler attached
            // next writes toothform.SelectedIndex into Page8.Tooth_form while the picker still has
            // no items.
            double tooth_form = Gear_form_data.Page8.Tooth_form;
            radiogrp.SelectedItemChanged += Radiogrp_SelectedItemChangedAsync;
            radiogrp.SelectedItemChanged += (s, e) => radiogrp_CheckedChanged(s, radiogrp.SelectedIndex);
            if (Gear_form_data.Page8.Spur_position.Equals(double.NaN))
            {
                radiogrp.SelectedIndex = 1;
                radiogrp.SelectedIndex = 0;
            }
            // Called directly so the visibility of tthfrm matches the starting selection, even
            // when the toggle above did not run.
            Radiogrp_SelectedItemChangedAsync(null, null);

            // The items are set and then toggled from 1 to 0 to raise a change, and the saved
            // index captured earlier is applied only if one existed.
            toothform.ItemsSource = new[] { "Helical (Helix angle < 20)", "Herringbone (Helix angle < 20)", "Straight" };
            toothform.SelectedIndex = 1;
            toothform.SelectedIndex = 0;
            toothform.SelectedItem = "Helical (Helix angle < 20)";
            if (!tooth_form.Equals(double.NaN))
            {
                toothform.SelectedIndex = (int)tooth_form;
            }
        }

        /// <summary>
        /// Index 0 fades tthfrm out and hides it only after the fade ends; any other index shows it
        /// at once while it fades in.
        /// </summary>
        private async void Radiogrp_SelectedItemChangedAsync(object sender, EventArgs e)
        {
            if (radiogrp.SelectedIndex == 0)
            {
                await tthfrm.FadeTo(0, 750);
                tthfrm.IsVisible = false;
            }
            else
            {
                tthfrm.FadeTo(1, 750);
                tthfrm.IsVisible = true;
            }
        }

        /// <summary>
        /// Copies every saved Page8 value that is not NaN back into its control. Casts to int
        /// truncate, so a stored 6.0 becomes index 6.
        /// </summary>
        public void afterAppearing()
        {
            if (!Gear_form_data.Page8.Quality.Equals(double.NaN))
            {
                slider.Value = (int)Gear_form_data.Page8.Quality;
            }
            if (!Gear_form_data.Page8.Zi.Equals(double.NaN))
            {
                zi.Text = Gear_form_data.Page8.Zi.ToString();
            }
            if (!Gear_form_data.Page8.B.Equals(double.NaN))
            {
                b.Text = Gear_form_data.Page8.B.ToString();
            }
            if (!Gear_form_data.Page8.R.Equals(double.NaN))
            {
                r.Text = Gear_form_data.Page8.R.ToString();
            }
            if (!Gear_form_data.Page8.Zi.Equals(double.NaN))
            {
                radiogrp.SelectedIndex = (int)Gear_form_data.Page8.Spur_position;
            }
            if (!Gear_form_data.Page8.Theta.Equals(double.NaN))
            {
                thita.Text = Gear_form_data.Page8.Theta.ToString();
            }
            if (!Gear_form_data.Page8.Load_type.Equals(double.NaN))
            {
                phi.SelectedIndex = (int)Gear_form_data.Page8.Load_type;
            }
            if (!Gear_form_data.Page8.Phi.Equals(double.NaN))
            {
                DISPLAY_PHI.Text = Gear_form_data.Page8.Phi.ToString();
            }
            if (!Gear_form_data.Page8.Kc.Equals(double.NaN))
            {
                kc.Text = Gear_form_data.Page8.Kc.ToString();
            }
            if (!Gear_form_data.Page8.Kd.Equals(double.NaN))
            {
                kd.Text = Gear_form_data.Page8.Kd.ToString();
            }
            if (!Gear_form_data.Page8.Bhn.Equals(double.NaN))
            {
                bhn.Text = Gear_form_data.Page8.Bhn.ToString();
            }
            if (!Gear_form_data.Page8.Pinion_velocity.Equals(double.NaN))
            {
                pv.Text = Gear_form_data.Page8.Pinion_velocity.ToString();
            }
            if (!Gear_form_data.Page8.Tooth_form.Equals(double.NaN))
            {
                toothform.SelectedIndex = (int)Gear_form_data.Page8.Tooth_form;
            }
        }
        async void Radiogrp_CheckedChangedAsync(object sender, int e)
        {

        }

        /// <summary>
        /// With a step of 1, the slider settles on whole quality numbers.
        /// </summary>
        private readonly double StepValue = 1;
        void slider_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // Snaps the value to the nearest step, for example 6.4 to 6. Assigning it back
            // re-raises ValueChanged once with 6, which rounds to the same value and changes
            // nothing further.
            double qual = Math.Round(e.NewValue / StepValue);
            slider.Value = qual * StepValue;
            Gear_form_data.Page8.Quality = qual * StepValue;
            if (Data.Gear_type == 0)
            {
                Data.SpurQual = qual;
                // flag1 is cleared while sliderval.Text is written, so sliderval_TextChanged does
                // not feed the value back into the slider.
                flag1 = false;
                sliderval.Text = qual.ToString();
                flag1 = true;
                // When Calc_kd succeeds, Kd, the hardness and the velocity are shown. The spur
                // branch reports the Pinion hardness and this branch reports the Gear hardness, as
                // BHN or HRC depending on Bhn_check.
                if (Calculator.Calc_kd() == true)
                {
                    impossible.IsVisible = false;
                    manual_kd.IsVisible = false;
                    kd.Text = Calculator.RoundOff(Data.Kd, precision).ToString();
                    Gear_form_data.Page8.Kd = Calculator.RoundOff(Data.Kd, precision);
                    KD.IsVisible = true;
                    if (Pinion.Bhn_check == true)
                    {
                        bhn.Text = "BHN: ";
                        val.Text = Calculator.RoundOff(Pinion.Bhn, precision).ToString();
                        Gear_form_data.Page8.Bhn = Calculator.RoundOff(Pinion.Bhn, precision);
                    }
                    else
                    {
                        bhn.Text = "HRC: ";
                        val.Text = Calculator.RoundOff(Pinion.Hrc, precision).ToString();
                        Gear_form_data.Page8.Hrc = Calculator.RoundOff(Pinion.Hrc, precision);
                    }
                    BHN.IsVisible = true;
                    pv.Text = Calculator.RoundOff(Data.Pinion_velocity1, precision).ToString();
                    Gear_form_data.Page8.Pinion_velocity = Calculator.RoundOff(Data.Pinion_velocity1, precision);
                    pinoin_velocity.IsVisible = true;
                }
                else
                {
                    // When Calc_kd fails, the result rows are hidden, Kd is zeroed and manual
                    // entry is shown; proceed_ClickedAsync then reads Kd from kd_manual.
                    KD.IsVisible = false;
                    BHN.IsVisible = false;
                    pinoin_velocity.IsVisible = false;
                    impossible.Text = "Combination of Spur gear's quality and peripheral velocity is not Possible";
                    impossible.IsVisible = true;
                    manual_kd.IsVisible = true;
                    Data.Kd = 0;
                    Gear_form_data.Page8.Kd = 0;
                }
            }
            else
            {
                Data.SpurQual = qual;
                Gear_form_data.Page8.Quality = qual;
                flag1 = false;
                sliderval.Text = qual.ToString();
                flag1 = true;
                if (Calculator.Calc_kd() == true)
                {
                    impossible.IsVisible = false;
                    manual_kd.IsVisible = false;
                    kd.Text = Calculator.RoundOff(Data.Kd, precision).ToString();
                    Gear_form_data.Page8.Kd = Calculator.RoundOff(Data.Kd, precision);
                    KD.IsVisible = true;
                    if (Gear.Bhn_check == true)
                    {
                        bhn.Text = "BHN: ";
                        val.Text = Calculator.RoundOff(Gear.Bhn, precision).ToString();
                        Gear_form_data.Page8.Bhn = Calculator.RoundOff(Gear.Bhn, precision);
                    }
                    else
                    {
                        bhn.Text = "HRC: ";
                        val.Text = Calculator.RoundOff(Gear.Hrc, precision).ToString();
                        Gear_form_data.Page8.Hrc = Calculator.RoundOff(Gear.Hrc, precision);
                    }
                    BHN.IsVisible = true;
                    pv.Text = Calculator.RoundOff(Data.Pinion_velocity1, precision).ToString();
                    Gear_form_data.Page8.Pinion_velocity = Calculator.RoundOff(Data.Pinion_velocity1, precision);
                    pinoin_velocity.IsVisible = true;
                }
                else
                {
                    quality.IsVisible = true;
                    KD.IsVisible = false;
                    BHN.IsVisible = false;
                    pinoin_velocity.IsVisible = false;
                    impossible.Text = "Combination of Gear's quality and peripheral velocity is not Possible";
                    impossible.IsVisible = true;
                    manual_kd.IsVisible = true;
                    Data.Kd = 0;
                    Gear_form_data.Page8.Kd = 0;
                }
            }
        }

        private async void proceed_ClickedAsync(object sender, EventArgs e)
        {
            // Manual Kd is required only while its entry is visible. Text that does not parse
            // returns early, so the page does not navigate.
            if (manual_kd.IsVisible == true)
            {
                try
                {
                    Data.Kd = Convert.ToDouble(kd_manual.Text);
                    Gear_form_data.Page8.Kd = Convert.ToDouble(kd_manual.Text);
                }
                catch (Exception)
                {
                    return;
                }
            }
            // Failures from the button animation or from navigation are swallowed, and the page
            // stays as it is.
            try
            {
                await proceed.ScaleTo(1.1, 150, Easing.CubicInOut);
                await proceed.ScaleTo(1, 150, Easing.CubicInOut);
                await Navigation.PushAsync(new Step6(), true);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Typed quality reaches the slider only when flag1 is set, the text parses as a whole
        /// number, and the number lies within the slider's range. Text such as "abc" or "7.5" is
        /// ignored.
        /// </summary>
        private void sliderval_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (flag1 == true)
            {
                int v;
                try
                {
                    v = Convert.ToInt32(e.NewTextValue);
                }
                catch (FormatException)
                {
                    return;
                }
                if (v >= slider.Minimum && v <= slider.Maximum)
                {
                    // Setting the slider runs slider_ValueChanged, which recomputes Kd for the
                    // typed quality.
                    slider.Value = v;
                    Gear_form_data.Page8.Quality = v;
                }
            }
        }

        /// <summary>
        /// Copies the position and tooth form into Data, then runs SetThita, SetPhi and Setkc in
        /// that order, reading each Data result right after its call. The same inputs and results
        /// are stored in Page8.
        /// </summary>
        void radiogrp_CheckedChanged(object sender, int e)
        {
            Data.Gear_position = radiogrp.SelectedIndex;
            Data.Tooth_form = toothform.SelectedIndex;
            Calculator.SetThita(); thita.Text = Data.Thita.ToString();
            Calculator.SetPhi(); DISPLAY_PHI.Text = Data.Phi.ToString();
            Calculator.Setkc(); kc.Text = Calculator.RoundOff(Data.Kc, precision).ToString();
            Gear_form_data.Page8.Spur_position = radiogrp.SelectedIndex;
            Gear_form_data.Page8.Tooth_form = toothform.SelectedIndex;
            Gear_form_data.Page8.Theta = Data.Thita;
            Gear_form_data.Page8.Phi = Data.Phi;
            Gear_form_data.Page8.Kc = Calculator.RoundOff(Data.Kc, precision);
        }
        /// <summary>
        /// Same sequence as radiogrp_CheckedChanged, so Theta, Phi and Kc stay consistent whichever
        /// of the two controls changed.
        /// </summary>
        void toothform_SelectedIndexChanged(object sender, EventArgs e)
        {
            Data.Gear_position = radiogrp.SelectedIndex;
            Data.Tooth_form = toothform.SelectedIndex;
            Calculator.SetThita(); thita.Text = Data.Thita.ToString();
            Calculator.SetPhi(); DISPLAY_PHI.Text = Data.Phi.ToString();
            Calculator.Setkc(); kc.Text = Calculator.RoundOff(Data.Kc, precision).ToString();
            Gear_form_data.Page8.Spur_position = radiogrp.SelectedIndex;
            Gear_form_data.Page8.Tooth_form = toothform.SelectedIndex;
            Gear_form_data.Page8.Theta = Data.Thita;
            Gear_form_data.Page8.Phi = Data.Phi;
            Gear_form_data.Page8.Kc = Calculator.RoundOff(Data.Kc, precision);
        }
        /// <summary>
        /// Text that does not parse skips the whole block, so B, R and the saved zi keep their
        /// previous values until a number is typed.
        /// </summary>
        void zi_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                Data.Zi = Convert.ToDouble(zi.Text);
                Data.B = Data.CentreDistance * Data.Zi;
                Data.R = Data.B / Data.Pinion_diameter1;
                Gear_form_data.Page8.B = Data.CentreDistance * Data.Zi;
                // Page8.R is computed from Data.B, which was updated two lines above, so both
                // stores agree.
                Gear_form_data.Page8.R = Data.B / Data.Pinion_diameter1;
                b.Text = Calculator.RoundOff(Data.B, precision).ToString();
                r.Text = Calculator.RoundOff(Data.R, precision).ToString();
                Gear_form_data.Page8.Zi = Calculator.RoundOff(Data.Zi, precision);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// A load-type change recomputes only Phi and then Kc; Theta is left as it was.
        /// </summary>
        void phi_SelectedIndexChanged(object sender, EventArgs e)
        {
            Data.Load_consistency = phi.SelectedIndex;
            Calculator.SetPhi();
            DISPLAY_PHI.Text = Data.Phi.ToString();
            Calculator.Setkc();
            kc.Text = Calculator.RoundOff(Data.Kc, precision).ToString();
            Gear_form_data.Page8.Load_type = phi.SelectedIndex;
            Gear_form_data.Page8.Phi = Data.Phi;
            Gear_form_data.Page8.Kc = Calculator.RoundOff(Data.Kc, precision);
        }
        /// <summary>
        /// Passed to every Calculator.RoundOff call on this page for both the displayed and the
        /// saved values.
        /// </summary>
        private readonly int precision = 3;
        /// <summary>
        /// Guard for sliderval_TextChanged; it is false only while slider_ValueChanged writes
        /// sliderval.Text.
        /// </summary>
        private bool flag1 = true;
    }
}
