/*
 * Shows a Xamarin.Forms page where the user enters an assumed tooth count, a ZI_M value and a
 * module. The page then shows pinion and gear form factors, the SIGMA_BY value, the module options
 * and a calculated tooth count. Values are shared through the static Models.Data and
 * Models.Gear_form_data.Page9. Page9 keeps entries between visits, and afterAppearing copies them
 * back into the controls. The constructor restores those entries, computes the form factors for
 * the current pressure angle and forces a ZI_M recalculation. The proceed button saves the chosen
 * module and opens Step11.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Gears.Views;
using Gears.Models;
using Gears.Services;

namespace Gears.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FormFactor : ContentPage
    {
        /// <summary>
        /// Rounded value of 2·CentreDistance/(Module1·(1+Ratio)); for example, 100, 2 and 4 give
        /// 200/10 = 20. Set_Zp_Relative compares it with Teeth_num.
        /// </summary>
        int calculated_zp;
        /// <summary>
        /// Number of decimal places passed to RoundOff for every value that is shown or saved.
        /// </summary>
        int precision = 3;
        public FormFactor()
        {
            InitializeComponent();
            // Saved Page9 values are copied into the controls first, so the parsing and
            // recalculation below work on the restored text.
            afterAppearing();
            proceed.BackgroundColor = Color.FromHex("#6ba3ff");

            // Pressing Completed moves focus from teeth_num to ZI_M and then to module_choice; the
            // last one just unfocuses.
            teeth_num.Completed += (s, e) => {
                ZI_M.Focus();
            };
            ZI_M.Completed += (s, e) => {
                module_choice.Focus();
            };
            module_choice.Completed += (s, e) => {
                module_choice.Unfocus();
            };
            try
            {
                Models.Data.Teeth_num = Convert.ToInt32(teeth_num.Text);
                Models.Data.Zi_m = Convert.ToDouble(ZI_M.Text);
                Models.Gear_form_data.Page9.Zp = Convert.ToInt32(teeth_num.Text);
                Models.Gear_form_data.Page9.Zi_m = Convert.ToInt32(ZI_M.Text);
            }
            catch (Exception) { }
            // Exact floating-point equality with 20° in radians, the same expression as
            // Math.PI*20/180. Any other value takes the 14.5-degree branch.
            if (Models.Data.P_angle1.CompareTo((Math.PI) * 20 / 180) == 0)
            {
                // The saved index is kept while the selection is toggled between 1 and 0, both
                // before and after the handler is subscribed. Once subscribed, each change runs
                // the handler. The direct call at the end recomputes the form factors for the
                // final index even if the last assignment changed nothing.
                int form = formtype_radio.SelectedIndex;
                formtype_radio.IsVisible = true;
                formtype_radio.SelectedIndex = 1;
                formtype_radio.SelectedIndex = 0;
                formtype_radio.SelectedItemChanged += Formtype_radio_SelectedItemChanged;
                formtype_radio.SelectedIndex = 1;
                formtype_radio.SelectedIndex = 0;
                formtype_radio.SelectedIndex = form;
                Formtype_radio_SelectedItemChanged(null, null);

            }
            else
            {
                // There is no radio choice here: Teeth_type is fixed at 2 and the form factors are
                // computed once.
                formtype_entry.Text = "14.5 degree involute";
                formtype_entry.IsVisible = true;
                Models.Data.Teeth_type = 2;
                Models.Gear_form_data.Page9.Form_14_5 = "14.5 degree involute";
                Services.Calculator.setFormFactor();
                form_factor1.Text = Services.Calculator.RoundOff(Pinion.Form_factor, precision).ToString();
                form_factor2.Text = Services.Calculator.RoundOff(Gear.Form_factor, precision).ToString();
                Models.Gear_form_data.Page9.Pinion_form_factor = Services.Calculator.RoundOff(Pinion.Form_factor, precision);
                Models.Gear_form_data.Page9.Gear_form_factor = Services.Calculator.RoundOff(Gear.Form_factor, precision);
            }
            // The virtual teeth row appears only when Gear_type is 1.
            if (Models.Data.Gear_type == 1)
            {
                virtual_teeth.Text = Services.Calculator.RoundOff(Models.Data.Virtual_teeth, precision).ToString();
                Models.Gear_form_data.Page9.Virtual_teeth = Services.Calculator.RoundOff(Models.Data.Virtual_teeth, precision);
                vteeth.IsVisible = true;

            }
            // Setting ZI_M to two different values and then back raises TextChanged each time, so
            // the module and SIGMA_BY recalculation runs again for the restored text.
            string zi_m = ZI_M.Text;
            ZI_M.Text = "12";
            ZI_M.Text = "10";
            ZI_M.Text = zi_m;

            // If Module1 is zero or Ratio is -1, the division gives infinity or NaN, and the int
            // cast of that is unspecified.
            calculated_zp = (int)Math.Round(2 * Models.Data.CentreDistance / (Models.Data.Module1 * (1 + Models.Data.Ratio)));
            Set_Zp_Relative();
        }

        /// <summary>
        /// The selected index becomes both Teeth_type and the saved Form. setFormFactor then
        /// refreshes Pinion.Form_factor and Gear.Form_factor, which are rounded, shown and saved.
        /// </summary>
        private void Formtype_radio_SelectedItemChanged(object sender, EventArgs e)
        {
            Models.Data.Teeth_type = formtype_radio.SelectedIndex;
            Models.Gear_form_data.Page9.Form = formtype_radio.SelectedIndex;
            Services.Calculator.setFormFactor();
            form_factor1.Text = Services.Calculator.RoundOff(Pinion.Form_factor, precision).ToString();
            form_factor2.Text = Services.Calculator.RoundOff(Gear.Form_factor, precision).ToString();
            Models.Gear_form_data.Page9.Pinion_form_factor = Services.Calculator.RoundOff(Pinion.Form_factor, precision);
            Models.Gear_form_data.Page9.Gear_form_factor = Services.Calculator.RoundOff(Gear.Form_factor, precision);
        }

        /// <summary>
        /// Each Page9 field is restored only when it is not NaN, so an unset field leaves its
        /// control unchanged.
        /// </summary>
        public void afterAppearing()
        {

            if (!Models.Gear_form_data.Page9.Zp.Equals(double.NaN))
            {
                teeth_num.Text = Models.Gear_form_data.Page9.Zp.ToString();
            }
            if (!Models.Gear_form_data.Page9.Form.Equals(double.NaN))
            {
                formtype_radio.SelectedIndex = (int)Models.Gear_form_data.Page9.Form;
            }
            if (!Models.Gear_form_data.Page9.Pinion_form_factor.Equals(double.NaN))
            {
                form_factor1.Text = Models.Gear_form_data.Page9.Pinion_form_factor.ToString();
            }
            if (!Models.Gear_form_data.Page9.Gear_form_factor.Equals(double.NaN))
            {
                form_factor2.Text = Models.Gear_form_data.Page9.Gear_form_factor.ToString();
            }
            if (!Models.Gear_form_data.Page9.Zi_m.Equals(double.NaN))
            {
                ZI_M.Text = Models.Gear_form_data.Page9.Zi_m.ToString();
            }
            if (!Models.Gear_form_data.Page9.MinSigma_by.Equals(double.NaN))
            {
                SIGMA_BY.Text = Models.Gear_form_data.Page9.MinSigma_by.ToString();
            }
            if (!Models.Gear_form_data.Page9.Module.Equals(double.NaN))
            {
                module_choice.Text = Models.Gear_form_data.Page9.Module.ToString();
            }
            if (Models.Gear_form_data.Page9.Form_14_5 != null)
            {
                formtype_entry.Text = Models.Gear_form_data.Page9.Form_14_5;
            }
            if (!Models.Gear_form_data.Page9.Virtual_teeth.Equals(double.NaN))
            {
                virtual_teeth.Text = Models.Gear_form_data.Page9.Virtual_teeth.ToString();
            }
            // Restoring the calculated count also reloads calculated_zp and reruns the comparison
            // message.
            if (!Models.Gear_form_data.Page9.Zp_calculated.Equals(double.NaN))
            {
                zp_calculated.Text = Models.Gear_form_data.Page9.Zp_calculated.ToString();
                calculated_zp = (int)Convert.ToDouble(zp_calculated.Text);
                Set_Zp_Relative();
            }
        }

        /// <summary>
        /// The button grows to 1.1 and shrinks back, 150 ms each way. If the module text does not
        /// parse, the method returns without navigating. The outer catch ignores failures from the
        /// animation or the navigation.
        /// </summary>
        private async void proceed_ClickedAsync(object sender, EventArgs e)
        {
            try
            {
                await proceed.ScaleTo(1.1, length: 150, easing: Easing.CubicInOut);
                await proceed.ScaleTo(1, length: 150, easing: Easing.CubicInOut);
                try
                {
                    Models.Data.Module1 = Convert.ToDouble(module_choice.Text);
                }
                catch (Exception)
                {
                    return;
                }
                await Navigation.PushAsync(new Step11(), true);
            }
            catch (Exception) { }
        }

        private void ZI_M_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                Models.Data.Zi_m = Convert.ToDouble(ZI_M.Text);
                Models.Gear_form_data.Page9.Zi_m = Convert.ToDouble(ZI_M.Text);
            }
            catch (Exception) { }
            Services.Calculator.setModule();

            SIGMA_BY.Text = Services.Calculator.RoundOff(Models.Data.Sigmaby, precision).ToString();
            moduleList.Text = "Modules availble: " + Models.Data.Module_choice[0] + ", " + Models.Data.Module_choice[1] + ", " + Models.Data.Module_choice[2];
            module_choice.Text = Models.Data.Module_choice[0].ToString();
            calculated_zp = (int)Math.Round(2 * Models.Data.CentreDistance / (Models.Data.Module1 * (1 + Models.Data.Ratio)));
            Set_Zp_Relative();
            Models.Gear_form_data.Page9.MinSigma_by = Services.Calculator.RoundOff(Models.Data.Sigmaby, precision);
            Models.Gear_form_data.Page9.Module = Models.Data.Module_choice[0];

        }

        /// <summary>
        /// The comparison with Teeth_num picks one of three messages. For example, Teeth_num 18
        /// against a calculated 20 gives "less than". The calculated value is also saved as
        /// Zp_calculated.
        /// </summary>
        public void Set_Zp_Relative()
        {
            zp_calculated.Text = calculated_zp.ToString();
            if (Models.Data.Teeth_num.CompareTo(calculated_zp) < 0)
            {
                zp_relative.Text = "Assumed number of teeth is less than the calculated number of teeth.";
            }
            else if (Models.Data.Teeth_num.CompareTo(calculated_zp) > 0)
            {
                zp_relative.Text = "Assumed number of teeth is greater than the calculated number of teeth.";
            }
            else
            {
                zp_relative.Text = "Assumed number of teeth and the calculated number of teeth are equal.";
            }
            Models.Gear_form_data.Page9.Zp_calculated = calculated_zp;
        }

        /// <summary>
        /// If the text is not an integer, Teeth_num and the comparison message keep their previous
        /// values.
        /// </summary>
        private void teeth_num_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                Models.Data.Teeth_num = Convert.ToInt32(teeth_num.Text);
                Models.Gear_form_data.Page9.Zp = Models.Data.Teeth_num;
                Set_Zp_Relative();
            }
            catch (Exception) { }
        }
    }
}
