/*
 * Shows the second gear-material page. The chosen material, steel type and heat treatment decide
 * whether hardness is shown as BHN with a Cb factor or picked as HRC on a slider with a Cr factor.
 * The constructor first restores values saved in Gear_form_data.Page6, then applies the material
 * rules, then runs Calculator.step3 to fill the life-cycle, K and sigma fields. Moving the slider,
 * typing an HRC value or editing the safety factor writes into the shared Gear model and Page6,
 * reruns step3 and refreshes the affected result. The flags keep the slider and its number box
 * from updating each other in a loop.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Gears.Models;
using Gear_form_data = Gears.Models.Gear_form_data;
using Gears.Services;

namespace Gears.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class gear_material2 : ContentPage
    {
        /// <summary>
        /// Last whole number parsed from the HRC text box.
        /// </summary>
        int num;
        /// <summary>
        /// Decimal places passed to Calculator.RoundOff for every shown and saved result.
        /// </summary>
        readonly int precision = 3;
        /// <summary>
        /// Slider snapping step; with 1, HRC is kept to whole numbers.
        /// </summary>
        double StepValue = 1;
        /// <summary>
        /// flag1 is cleared while code writes the HRC text box, so sliderval_TextChanged skips that
        /// echo; flag2 gates OnSliderValueChanged.
        /// </summary>
        bool flag1 = true, flag2 = true;

        public gear_material2()
        {
            InitializeComponent();
            // Restores the saved Page6 values first; the material rules below then overwrite the
            // Bhn, Cb and Cr text where they apply.
            afterAppearing();

           

            // Pressing enter on the safety-factor entry only drops focus; the value itself is read
            // on TextChanged and on submit.
            sftyfctr.Completed += (s, e) =>
            {
                sftyfctr.Unfocus();
            };

            proceed.BackgroundColor = Color.FromHex("#6ba3ff");

            //***************HRC********************************

            slider.ValueChanged += OnSliderValueChanged;

            slider.MinimumTrackColor = Color.Green;

            slider.MaximumTrackColor = Color.FromRgb(211, 211, 211);

            slider.ThumbColor = Color.Green;

           



            // The rule blocks below are separate ifs, not else-if, so a later match overrides an
            // earlier one. For example, SteelType1 2 with HeatTreatment1 3 skips this block and
            // takes the HRC block further down, while any other treatment shows BHN with Cb 2.5.
            if ((((Gear.MaterialType1 >= 6 && Gear.MaterialType1 <= 11) || Gear.SteelType1 == 2) && Gear.HeatTreatment1 != 3)
                || ((Gear.MaterialType1 == 4 || Gear.MaterialType1 == 5) && Gear.HeatTreatment1 == 0))
            {
                Gear.Cb_check = true;
                Gear.Bhn_check = true;
                bhn.Text = Calculator.RoundOff(Gear.Bhn,precision).ToString();
                Gear_form_data.Page6.Bhn1 = Calculator.RoundOff(Gear.Bhn, precision);
                Gear.Cb = 2.5;
                Gear_form_data.Page6.Cb = Calculator.RoundOff(Gear.Cb, precision);
                cb.Text = Gear.Cb.ToString();
                HRC.IsVisible = false;
                CR.IsVisible = false;
                BHN.IsVisible = true;
                CB.IsVisible = true;
                slider.IsVisible = false;
            }
            if (Gear.MaterialType1 == 4 || Gear.MaterialType1 == 5)
            {
                if (Gear.HeatTreatment1 == 1 || Gear.HeatTreatment1 == 2)
                {
                    Gear.Cb_check = false;
                    Gear.Bhn_check = false;
                    slider.Maximum = 55;
                    slider.Minimum = 40;
                    // Clamps the stored HRC into 40..55 before snapping, so a saved 30 becomes 40
                    // and 70 becomes 55; the handler then writes the clamped value into Gear.Hrc
                    // and Page6.
                    OnSliderValueChanged(slider, new ValueChangedEventArgs(0, Math.Min(slider.Maximum, Math.Max(slider.Minimum, Gear.Hrc))));
                    BHN.IsVisible = false;
                    CB.IsVisible = false;
                    HRC.IsVisible = true;
                    slider.IsVisible = true;
                    Gear.Cr = 26.5;
                    Gear_form_data.Page6.Cr = 26.5;
                    cr.Text = Calculator.RoundOff(Gear.Cr,precision).ToString();
                    CR.IsVisible = true;
                }
            }
            // Same HRC layout with a 55..63 range; only the Cr value differs (31 here, 28 in the
            // two later HRC blocks).
            if (Gear.SteelType1 == 3 && Gear.HeatTreatment1 == 3)
            {
                Gear.Cb_check = false;
                Gear.Bhn_check = false;
                slider.Maximum = 63;
                slider.Minimum = 55;
                OnSliderValueChanged(slider, new ValueChangedEventArgs(0, Math.Min(slider.Maximum, Math.Max(slider.Minimum, Gear.Hrc))));
                BHN.IsVisible = false;
                CB.IsVisible = false;
                HRC.IsVisible = true;
                slider.IsVisible = true;
                Gear.Cr = 31;
                Gear_form_data.Page6.Cr = 31;
                cr.Text = Calculator.RoundOff(Gear.Cr,precision).ToString();
                CR.IsVisible = true;

            }
            if (Gear.SteelType1 == 2 && Gear.HeatTreatment1 == 3)
            {
                Gear.Cb_check = false;
                Gear.Bhn_check = false;
                slider.Maximum = 63;
                slider.Minimum = 55;
                OnSliderValueChanged(slider, new ValueChangedEventArgs(0, Math.Min(slider.Maximum, Math.Max(slider.Minimum, Gear.Hrc))));
                BHN.IsVisible = false;
                CB.IsVisible = false;
                HRC.IsVisible = true;
                slider.IsVisible = true;
                Gear.Cr = 28;
                Gear_form_data.Page6.Cr = 28;
                cr.Text = Calculator.RoundOff(Gear.Cr,precision).ToString();
                CR.IsVisible = true;
            }
            if (Gear.MaterialType1 == 0 || Gear.MaterialType1 == 1)
            {
                Gear.Cb_check = true;
                Gear.Bhn_check = true;
                bhn.Text = Calculator.RoundOff(Gear.Bhn, precision).ToString();
                Gear.Cb = 2;
                Gear_form_data.Page6.Cb = 2;
                cb.Text = Calculator.RoundOff(Gear.Cb, precision).ToString();
                HRC.IsVisible = false;
                CR.IsVisible = false;
                BHN.IsVisible = true;
                CB.IsVisible = true;
                slider.IsVisible = false;
            }
            if (Gear.MaterialType1 == 2 || Gear.MaterialType1 == 3)
            {
                Gear.Cb_check = true;
                Gear.Bhn_check = true;
                bhn.Text = Calculator.RoundOff(Gear.Bhn,precision).ToString();
                Gear.Cb = 2.3;
                Gear_form_data.Page6.Cb = 2.3;
                cb.Text = Calculator.RoundOff(Gear.Cb,precision).ToString();
                HRC.IsVisible = false;
                CR.IsVisible = false;
                BHN.IsVisible = true;
                CB.IsVisible = true;
                slider.IsVisible = false;
            }
            if (Gear.MaterialType1 == 15)
            {
                Gear.Cb_check = false;
                Gear.Bhn_check = false;
                slider.Maximum = 63;
                slider.Minimum = 55;
                OnSliderValueChanged(slider, new ValueChangedEventArgs(0, Math.Min(slider.Maximum, Math.Max(slider.Minimum, Gear.Hrc))));
                BHN.IsVisible = false;
                CB.IsVisible = false;
                HRC.IsVisible = true;
                slider.IsVisible = true;
                Gear.Cr = 28;
                Gear_form_data.Page6.Cr = 28;
                cr.Text = Calculator.RoundOff(Gear.Cr,precision).ToString();
                CR.IsVisible = true;
            }


            // Called after the blocks above have set Cb, Cr and HRC on Gear; its results are then
            // read back from Gear, shown and saved rounded to three decimals.
            Calculator.step3(1);
            life_cycle.Text = Calculator.RoundOff(Gear.Life_cycle,precision).ToString(); 
            kbl.Text = Calculator.RoundOff(Gear.Kbl1,precision).ToString(); 
            kcl.Text = Calculator.RoundOff(Gear.Kcl1,precision).ToString(); 
            ksigma.Text = Calculator.RoundOff(Gear.K_sigma1,precision).ToString(); 
            sigmab.Text = Calculator.RoundOff(Gear.Sigmab,precision).ToString(); 
            sigmac.Text = Calculator.RoundOff(Gear.Sigmac,precision).ToString();
            Gear_form_data.Page6.Life_cycle = Calculator.RoundOff(Gear.Life_cycle, precision);
            Gear_form_data.Page6.Kbl = Calculator.RoundOff(Gear.Kbl1, precision);
            Gear_form_data.Page6.Kcl = Calculator.RoundOff(Gear.Kcl1,precision);
            Gear_form_data.Page6.Ksigma = Calculator.RoundOff(Gear.K_sigma1,precision);
            Gear_form_data.Page6.Sigmab = Calculator.RoundOff(Gear.Sigmab,precision);
            Gear_form_data.Page6.Sigmac = Calculator.RoundOff(Gear.Sigmac,precision);
        }

        /// <summary>
        /// Copies each value saved in Page6 back into its control, with NaN marking an unset field.
        /// Equals is used because NaN == NaN is false, while double.Equals treats NaN as equal to
        /// itself. A saved HRC goes through OnSliderValueChanged, so it also snaps the slider and
        /// recomputes sigmac.
        /// </summary>
        public void afterAppearing()
        {
            if(!Gear_form_data.Page6.Safety_factor.Equals(Double.NaN))
            {
                sftyfctr.Text = Gear_form_data.Page6.Safety_factor.ToString();
            }
            if (!Gear_form_data.Page6.Bhn1.Equals(Double.NaN))
            {
                bhn.Text = Gear_form_data.Page6.Bhn1.ToString();
            }
            if(!Gear_form_data.Page6.Hrc.Equals(Double.NaN))
            {
                OnSliderValueChanged(slider, new ValueChangedEventArgs(0, Gear_form_data.Page6.Hrc));
            }
            if(!Gear_form_data.Page6.Cb.Equals(Double.NaN))
            {
                cb.Text = Gear_form_data.Page6.Cb.ToString();
            }
            if (!Gear_form_data.Page6.Cr.Equals(Double.NaN))
            {
                cr.Text = Gear_form_data.Page6.Cr.ToString();
            }
            if (!Gear_form_data.Page6.Life_cycle.Equals(Double.NaN))
            {
                life_cycle.Text = Gear_form_data.Page6.Life_cycle.ToString();
            }
            if (!Gear_form_data.Page6.Kbl.Equals(Double.NaN))
            {
                kbl.Text = Gear_form_data.Page6.Kbl.ToString();
            }
            if (!Gear_form_data.Page6.Kcl.Equals(Double.NaN))
            {
                kcl.Text = Gear_form_data.Page6.Kcl.ToString();
            }
            if (!Gear_form_data.Page6.Ksigma.Equals(Double.NaN))
            {
                ksigma.Text = Gear_form_data.Page6.Ksigma.ToString();
            }
            if (!Gear_form_data.Page6.Sigmab.Equals(Double.NaN))
            {
                sigmab.Text = Gear_form_data.Page6.Sigmab.ToString();
            }
            if (!Gear_form_data.Page6.Sigmac.Equals(Double.NaN))
            {
                sigmac.Text = Gear_form_data.Page6.Sigmac.ToString();
            }
        }

        /// <summary>
        /// Snaps the incoming value to the nearest StepValue multiple (47.6 becomes 48) and stores
        /// it as HRC in Gear and Page6. It then reruns step3 and shows the new sigmac and the HRC
        /// number. It serves as the slider's event handler and is also called directly with a
        /// constructed event.
        /// </summary>
        private void OnSliderValueChanged(object sender, ValueChangedEventArgs e)
        {
            if (flag2)
            {
                var newStep = Math.Round(e.NewValue / StepValue);
                // Writing slider.Value can raise ValueChanged again; the value is already whole,
                // so the nested pass lands on the same number.
                slider.Value = newStep * StepValue;
                Gear.Hrc = newStep;
                Gear_form_data.Page6.Hrc = newStep;
                // Cleared so that setting sliderval.Text below does not feed back into
                // sliderval_TextChanged and move the slider.
                flag1 = false;
                Calculator.step3(1);
                sigmac.Text = Calculator.RoundOff(Gear.Sigmac,precision).ToString();
                Gear_form_data.Page6.Sigmac = Calculator.RoundOff(Gear.Sigmac,precision);
                sliderval.Text = newStep.ToString();
                flag1 = true;
                sliderval.IsVisible = true;
            }
           
        } 

        /// <summary>
        /// Plays a short grow-and-shrink on the button, then parses the safety factor and opens
        /// CentreDistance. Empty or non-numeric text makes double.Parse throw and shows the alert
        /// instead of navigating. Any exception from the animation or the navigation lands in the
        /// same alert.
        /// </summary>
        async void submit_ClickedAsync(object sender, EventArgs e)
        {
            try
            {
                await proceed.ScaleTo(1.1, 150, Easing.CubicInOut);
                await proceed.ScaleTo(1, 150, Easing.CubicInOut);
                Gear.Safety_factor = double.Parse(sftyfctr.Text);
                await Navigation.PushAsync(new Views.CentreDistance());
            }
            catch (Exception)
            {
                await DisplayAlert("Exception", "Invalid value of the safety factor.", "Okay");
            }
           
        }

        private void sftyfctr_TextChanged(object sender, TextChangedEventArgs e)
        {
            // FadeTo is not awaited, so the fade runs alongside the rest of the handler.
            SigmaB.FadeTo(1, 750);
            SigmaB.IsVisible = true;
            try
            {
                // Text that cannot be converted, such as an empty box or a lone minus sign,
                // returns early and keeps the previous safety factor and sigmab.
                Gear.Safety_factor = Convert.ToDouble(sftyfctr.Text);
                Gear_form_data.Page6.Safety_factor = Convert.ToDouble(sftyfctr.Text);
            }
            catch (Exception)
            {
                return;
            }
            // Only sigmab is redisplayed and saved after this recompute; the other result fields
            // keep their text.
            Calculator.step3(1);
            sigmab.Text = Calculator.RoundOff(Gear.Sigmab,precision).ToString();
            Gear_form_data.Page6.Sigmab = Calculator.RoundOff(Gear.Sigmab,precision);
        }

        /// <summary>
        /// Lets the user type an HRC value. A whole number inside the slider's current range moves
        /// the slider, which runs OnSliderValueChanged to store HRC and recompute. Non-numbers and
        /// out-of-range numbers are ignored; with a range of 40..55, typing 5 does nothing until 50
        /// is complete.
        /// </summary>
        private void sliderval_TextChanged(object sender, TextChangedEventArgs e)
        {
            // False while OnSliderValueChanged writes this box itself.
            if (flag1)
            {
                try
                {
                    num = Convert.ToInt32(e.NewTextValue);
                }
                catch (FormatException)
                {
                    return;
                }
                if (num >= slider.Minimum && num <= slider.Maximum)
                {
                    slider.Value = num;
                    Gear_form_data.Page6.Hrc = num;
                    flag2 = true;
                }
            }
        }

    }
}
