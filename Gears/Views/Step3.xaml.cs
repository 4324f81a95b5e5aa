/*
 * Code-behind for a gear design step that works out the pinion's hardness-dependent stress values.
 * The constructor first restores earlier entries from Gear_form_data.Page4. It then picks a
 * hardness mode from the pinion's material, steel type and heat treatment: either a Brinell field
 * with a fixed Cb, or a Rockwell slider with its own range and a fixed Cr. Whenever an input
 * changes (the slider, its text box or the safety factor), the matching handler writes to Pinion,
 * reruns Calculator.step3(0), and shows and stores the recomputed stress rounded to `precision`
 * decimals. Submitting parses the safety factor and moves on to the gear_material page.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Gears.Services;
using Gears.Models;
using Gear_form_data = Gears.Models.Gear_form_data;

namespace Gears.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Step3 : ContentPage
    {
        /// <summary>
        /// Last whole number parsed from the sliderval box; it is read only if it falls within the
        /// slider's current range.
        /// </summary>
        int num;
        /// <summary>
        /// Decimal places passed to Calculator.RoundOff for every value shown on screen or saved to
        /// Page4.
        /// </summary>
        readonly int precision = 3;
        /// <summary>
        /// Increment the slider snaps to; at 1, slider values snap to whole HRC numbers.
        /// </summary>
        double StepValue = 1;
        /// <summary>
        /// flag1 is cleared while OnSliderValueChanged writes sliderval.Text, so
        /// sliderval_TextChanged ignores that write. flag2 gates OnSliderValueChanged; it starts
        /// true and sliderval_TextChanged sets it true again.
        /// </summary>
        bool flag1 = true, flag2 = true;
        public Step3()
        {
            // Creates the named controls from XAML, so it must run before anything below touches
            // them.
            InitializeComponent();
            // Saved values are restored before the mode blocks run, so the mode blocks overwrite
            // bhn, cb, cr and all calculated fields.
            afterAppearing();
            // Pressing Return only drops focus; parsing happens in sftyfctr_TextChanged and
            // submit_ClickedAsync.
            sftyfctr.Completed += delegate { sftyfctr.Unfocus(); };
            proceed.BackgroundColor = Color.FromHex("#6ba3ff");
            slider.ValueChanged += OnSliderValueChanged;
            slider.MinimumTrackColor = Color.Green;
            slider.MaximumTrackColor = Color.FromRgb(211, 211, 211);
            slider.ThumbColor = Color.Green;
            // Brinell mode with Cb 2.5. The blocks below are independent ifs, so the last one that
            // matches decides the final mode and constants. For example, SteelType1 2 with
            // HeatTreatment1 3 fails this test and is handled at the block that sets Cr 28.
            if ((((Pinion.MaterialType1 >= 6 && Pinion.MaterialType1 <= 11) || Pinion.SteelType1 == 2) && Pinion.HeatTreatment1 != 3)
                || ((Pinion.MaterialType1 == 4 || Pinion.MaterialType1 == 5) && Pinion.HeatTreatment1 == 0))
            {
                Pinion.Cb_check = true;
                Pinion.Bhn_check = true;
                bhn.Text = Calculator.RoundOff(Pinion.Bhn, precision).ToString();
                Gear_form_data.Page4.Bhn1 = Calculator.RoundOff(Pinion.Bhn, precision);
                Pinion.Cb = 2.5;
                Gear_form_data.Page4.Cb = 2.5;
                cb.Text = Calculator.RoundOff(Pinion.Cb, precision).ToString();
                HRC.IsVisible=false;
                CR.IsVisible=false;
                BHN.IsVisible=true;
                CB.IsVisible=true;
                slider.IsVisible = false;
            }
            if (Pinion.MaterialType1 == 4 || Pinion.MaterialType1 == 5)
            {
                if (Pinion.HeatTreatment1 == 1 || Pinion.HeatTreatment1 == 2)
                {
                    Pinion.Cb_check = false;
                    Pinion.Bhn_check = false;
                    // Maximum is set before Minimum so Minimum never exceeds Maximum at any point.
                    // This matters when the slider still has a lower range from before.
                    slider.Maximum = 55;
                    slider.Minimum = 40;
                    // Clamps the stored HRC into the new range before snapping it. For example,
                    // Hrc 30 becomes 40 and Hrc 60 becomes 55.
                    OnSliderValueChanged(slider, new ValueChangedEventArgs(0, Math.Min(slider.Maximum, Math.Max(slider.Minimum, Pinion.Hrc))));
                    BHN.IsVisible = false;
                    CB.IsVisible = false;
                    HRC.IsVisible = true;
                    slider.IsVisible = true;
                    Pinion.Cr = 26.5;
                    Gear_form_data.Page4.Cr = 26.5;
                    cr.Text = Calculator.RoundOff(Pinion.Cr, precision).ToString();
                    CR.IsVisible = true;
                }
            }
            // Rockwell mode, range 55–63, Cr 31.
            if (Pinion.SteelType1 == 3 && Pinion.HeatTreatment1 == 3)
            {
                Pinion.Cb_check = false;
                Pinion.Bhn_check = false;
                slider.Maximum = 63;
                slider.Minimum = 55;
                OnSliderValueChanged(slider, new ValueChangedEventArgs(0, Math.Min(slider.Maximum, Math.Max(slider.Minimum, Pinion.Hrc))));
                BHN.IsVisible = false;
                CB.IsVisible = false;
                HRC.IsVisible = true;
                slider.IsVisible = true;
                Pinion.Cr = 31;
                Gear_form_data.Page4.Cr = 31;
                cr.Text = Calculator.RoundOff(Pinion.Cr, precision).ToString();
                CR.IsVisible = true;
            }
            if (Pinion.SteelType1 == 2 && Pinion.HeatTreatment1 == 3)
            {
                Pinion.Cb_check = false;
                Pinion.Bhn_check = false;
                slider.Maximum = 63;
                slider.Minimum = 55;
                OnSliderValueChanged(slider, new ValueChangedEventArgs(0, Math.Min(slider.Maximum, Math.Max(slider.Minimum, Pinion.Hrc))));
                BHN.IsVisible = false;
                CB.IsVisible = false;
                HRC.IsVisible = true;
                slider.IsVisible = true;
                Pinion.Cr = 28;
                Gear_form_data.Page4.Cr = 28;
                cr.Text = Calculator.RoundOff(Pinion.Cr, precision).ToString();
                CR.IsVisible = true;
            }
            // Brinell mode with Cb 2. The hardness shown is Pinion.Bhn as it stands.
            if (Pinion.MaterialType1 == 0 || Pinion.MaterialType1 == 1)
            {
                Pinion.Cb_check = true;
                Pinion.Bhn_check = true;
                bhn.Text = Calculator.RoundOff(Pinion.Bhn, precision).ToString();
                Pinion.Cb = 2;
                Gear_form_data.Page4.Cb = 2;
                cb.Text = Calculator.RoundOff(Pinion.Cb, precision).ToString();
                HRC.IsVisible = false;
                CR.IsVisible = false;
                BHN.IsVisible = true;
                CB.IsVisible = true;
                slider.IsVisible = false;
            }
            if (Pinion.MaterialType1 == 2 || Pinion.MaterialType1 == 3)
            {
                Pinion.Cb_check = true;
                Pinion.Bhn_check = true;
                bhn.Text = Calculator.RoundOff(Pinion.Bhn,precision).ToString();
                Pinion.Cb = 2.3;
                Gear_form_data.Page4.Cb = 2.3;
                cb.Text = Calculator.RoundOff(Pinion.Cb, precision).ToString();
                HRC.IsVisible = false;
                CR.IsVisible = false;
                BHN.IsVisible = true;
                CB.IsVisible = true;
                slider.IsVisible = false;
            }
            // Rockwell mode with the same range and Cr as the SteelType1 2 case above.
            if (Pinion.MaterialType1 == 15)
            {
                Pinion.Cb_check = false;
                Pinion.Bhn_check = false;
                slider.Maximum = 63;
                slider.Minimum = 55;
                OnSliderValueChanged(slider, new ValueChangedEventArgs(0, Math.Min(slider.Maximum, Math.Max(slider.Minimum, Pinion.Hrc))));
                BHN.IsVisible = false;
                CB.IsVisible = false;
                HRC.IsVisible = true;
                slider.IsVisible = true;
                Pinion.Cr = 28;
                Gear_form_data.Page4.Cr = 28;
                cr.Text = Calculator.RoundOff(Pinion.Cr, precision).ToString();
                CR.IsVisible = true;
            }
            // Runs once the mode constants are set, so the results reflect the final Cb or Cr. The
            // same rounded numbers are shown and saved, so a later restore shows identical text.
            Calculator.step3(0);
            life_cycle.Text = Calculator.RoundOff(Pinion.Life_cycle, precision).ToString();
            kbl.Text = Calculator.RoundOff(Pinion.Kbl1, precision).ToString();
            kcl.Text = Calculator.RoundOff(Pinion.Kcl1, precision).ToString();
            ksigma.Text = Calculator.RoundOff(Pinion.K_sigma1, precision).ToString();
            sigmab.Text = Calculator.RoundOff(Pinion.Sigmab, precision).ToString();
            sigmac.Text = Calculator.RoundOff(Pinion.Sigmac, precision).ToString();
            Gear_form_data.Page4.Life_cycle = Calculator.RoundOff(Pinion.Life_cycle, precision);
            Gear_form_data.Page4.Kbl = Calculator.RoundOff(Pinion.Kbl1, precision);
            Gear_form_data.Page4.Kcl = Calculator.RoundOff(Pinion.Kcl1, precision);
            Gear_form_data.Page4.Ksigma = Calculator.RoundOff(Pinion.K_sigma1, precision);
            Gear_form_data.Page4.Sigmab = Calculator.RoundOff(Pinion.Sigmab, precision);
            Gear_form_data.Page4.Sigmac = Calculator.RoundOff(Pinion.Sigmac, precision);
        }

        /// <summary>
        /// Copies each saved Page4 value into its control. A field is skipped when it is NaN, since
        /// double.Equals treats NaN as equal to NaN.
        /// </summary>
        public void afterAppearing()
        {
            if (!Gear_form_data.Page4.Safety_factor.Equals(double.NaN))
            {
                sftyfctr.Text = Gear_form_data.Page4.Safety_factor.ToString();
            }
            if (!Gear_form_data.Page4.Bhn1.Equals(double.NaN))
            {
                bhn.Text = Gear_form_data.Page4.Bhn1.ToString();
            }
            if (!Gear_form_data.Page4.Hrc.Equals(double.NaN))
            {
                // Goes through the slider handler rather than setting text directly, so the
                // restored HRC is also snapped, written to Pinion.Hrc, and used to recompute
                // sigmac.
                OnSliderValueChanged(slider, new ValueChangedEventArgs(0, Gear_form_data.Page4.Hrc));
            }
            if (!Gear_form_data.Page4.Cb.Equals(double.NaN))
            {
                cb.Text = Gear_form_data.Page4.Cb.ToString();
            }
            if (!Gear_form_data.Page4.Cr.Equals(double.NaN))
            {
                cr.Text = Gear_form_data.Page4.Cr.ToString();
            }
            if (!Gear_form_data.Page4.Life_cycle.Equals(double.NaN))
            {
                life_cycle.Text = Gear_form_data.Page4.Life_cycle.ToString();
            }
            if (!Gear_form_data.Page4.Kbl.Equals(double.NaN))
            {
                kbl.Text = Gear_form_data.Page4.Kbl.ToString();
            }
            if (!Gear_form_data.Page4.Kcl.Equals(double.NaN))
            {
                kcl.Text = Gear_form_data.Page4.Kcl.ToString();
            }
            if (!Gear_form_data.Page4.Ksigma.Equals(double.NaN))
            {
                ksigma.Text = Gear_form_data.Page4.Ksigma.ToString();
            }
            if (!Gear_form_data.Page4.Sigmab.Equals(double.NaN))
            {
                sigmab.Text = Gear_form_data.Page4.Sigmab.ToString();
            }
            if (!Gear_form_data.Page4.Sigmac.Equals(double.NaN))
            {
                sigmac.Text = Gear_form_data.Page4.Sigmac.ToString();
            }
            
        }

        /// <summary>
        /// Handles real slider moves and the direct calls made from the constructor and
        /// afterAppearing.
        /// </summary>
        private void OnSliderValueChanged(object sender, ValueChangedEventArgs e)
        {
            if (flag2)
            {
                // With StepValue 1 this is Math.Round's default banker's rounding: 47.6 gives 48,
                // 47.5 gives 48 and 46.5 gives 46.
                var newStep = Math.Round(e.NewValue / StepValue);

                // Assigning the snapped value raises ValueChanged again. The nested call finds a
                // whole number and assigns the same value, so the chain stops.
                slider.Value = newStep * StepValue;
                Pinion.Hrc = newStep;
                Gear_form_data.Page4.Hrc = newStep;
                // Only sigmac is refreshed here; sigmab is refreshed by the safety-factor handler.
                Calculator.step3(0);
                sigmac.Text = Calculator.RoundOff(Pinion.Sigmac, precision).ToString();
                Gear_form_data.Page4.Sigmac = Calculator.RoundOff(Pinion.Sigmac, precision);
                // flag1 is cleared only around this assignment, so the text box shows the snapped
                // value without feeding it back into the slider.
                flag1 = false; sliderval.Text = newStep.ToString(); flag1 = true;
                sliderval.IsVisible = true;
            }
        }

        /// <summary>
        /// The button pulses before any parsing happens, so the animation also plays when the input
        /// is rejected.
        /// </summary>
        private async void submit_ClickedAsync(object sender, EventArgs e)
        {
            try
            {
                await proceed.ScaleTo(1.1, 150, Easing.CubicInOut);
                await proceed.ScaleTo(1, 150, Easing.CubicInOut);
                // double.Parse throws on empty or non-numeric text. The catch below then shows an
                // alert, and the app stays on this page.
                Pinion.Safety_factor = double.Parse(sftyfctr.Text);
                await Navigation.PushAsync(new gear_material(), true);
            }
            catch (Exception)
            {
                await DisplayAlert("Exception", "Invalid value of the safety factor.", "Okay");
            }
        }

        private void sftyfctr_TextChanged(object sender, TextChangedEventArgs e)
        {

            // The sigmab row appears on the first edit of the safety factor, whether or not the
            // text parses.
            SigmaB.FadeTo(1, 750);
            SigmaB.IsVisible = true;
            try
            {
                // Text that cannot be converted, such as an empty box or "1.", returns early.
                // Pinion and Page4 then keep their previous safety factor, and sigmab keeps its
                // old value.
                Pinion.Safety_factor = Convert.ToDouble(sftyfctr.Text);
                Gear_form_data.Page4.Safety_factor = Convert.ToDouble(sftyfctr.Text);
            }
            catch (Exception) { return; }
            Calculator.step3(0);
            sigmab.Text = Calculator.RoundOff(Pinion.Sigmab, precision).ToString();
            Gear_form_data.Page4.Sigmab = Calculator.RoundOff(Pinion.Sigmab, precision);

        }

        /// <summary>
        /// Lets the user type an HRC directly. The value is ignored unless flag1 is set, the text
        /// is an integer, and it lies within the slider's current range.
        /// </summary>
        private void sliderval_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (flag1)
            {
                try
                {
                    // Text like "47.5" or an empty box raises FormatException and is ignored.
                    num = Convert.ToInt32(e.NewTextValue);
                }
                catch (FormatException) { return; }
                if (num >= slider.Minimum && num <= slider.Maximum)
                {
                    // Moving the slider raises OnSliderValueChanged, which recomputes sigmac.
                    // Page4.Hrc is written here as well as in that handler.
                    slider.Value = num;
                    Gear_form_data.Page4.Hrc = num;
                    flag2 = true;
                }
            }
        }
    }
}
