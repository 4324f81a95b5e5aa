/*
 * Shows the centre-distance step of the gear design form, where the user sets the width ratio Zi
 * and a speed reducer type and the page recomputes the derived values. Inputs go into Models.Data,
 * Services.Calculator.step4 computes from them, and the rounded results are both displayed and
 * saved in Models.Gear_form_data.Page7. Page7 fields hold NaN until set, and afterAppearing uses
 * them to restore earlier entries. The proceed button moves on to the KdKc page.
 */
namespace Gears.Views {
    using System;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using Plugin.InputKit.Shared.Controls;
    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CentreDistance : ContentPage {
        /// <summary>
        /// Decimal places passed to RoundOff for Kalpha, both on screen and in the saved form data.
        /// </summary>
        private readonly int kalpha_precision = 2;

        /// <summary>
        /// Decimal places passed to RoundOff for every other computed output.
        /// </summary>
        private readonly int precision = 3;

        public CentreDistance() {
            this.InitializeComponent();
            // Restores saved values before either change handler is attached, so restoring the
            // reducer index or the Zi text does not start a recomputation.
            this.afterAppearing();
            this.zi.Completed += delegate { this.zi.Unfocus(); };
            this.proceed.BackgroundColor = Color.FromHex("#6ba3ff");
            // Gear_type 0 gets a Zi default of 0.34 and any other type gets 0.4, but a saved Zi is
            // kept in both cases. Double.Equals treats NaN as equal to NaN, unlike ==, so the
            // check detects an unset field.
            if (Models.Data.Gear_type == 0) {
                Models.Data.Zi = Models.Gear_form_data.Page7.Zi.Equals(double.NaN) ? 0.34 : Models.Gear_form_data.Page7.Zi;
                Models.Gear_form_data.Page7.Zi = Models.Data.Zi;
                this.zi_label.Text = "Width Ratio (Zi) - Recommended Value is 0.34 for spur gears";
            } else {
                this.zi_label.Text = "Width Ratio (Zi) - Recommended Value falls between 0.2 to 0.6 for helical gears";
                Models.Data.Zi = Models.Gear_form_data.Page7.Zi.Equals(double.NaN) ? 0.4 : Models.Gear_form_data.Page7.Zi;
                Models.Gear_form_data.Page7.Zi = Models.Data.Zi;
            }
            this.zi.Text = Models.Data.Zi.ToString();
            // Attached after the text is set above, so only later edits recompute.
            this.zi.TextChanged += delegate {
                try { Models.Data.Zi = Convert.ToDouble(this.zi.Text); } catch (Exception) { return; }
                Models.Gear_form_data.Page7.Zi = Models.Data.Zi;
                this.SpeedReducerType_SelectedItemChanged(null, null);
            };
            this.SpeedReducerType.SelectedItemChanged += this.SpeedReducerType_SelectedItemChanged;
            // With no saved reducer type, the selection is driven to index 1 by way of 0. The
            // direct call below then computes again with that selection.
            if (Models.Gear_form_data.Page7.SpeedReducer_type.Equals(double.NaN)) {
                this.SpeedReducerType.SelectedIndex = 0;
                this.SpeedReducerType.SelectedIndex = 1;
            }
            // Computes the outputs once even if no change event fired.
            this.SpeedReducerType_SelectedItemChanged(null, null);
        }
        
        /// <summary>
        /// Shared recompute path for both inputs; sender and e are unused, so callers pass null. Zi
        /// must already be in Models.Data, because step4 runs right after the reducer index is
        /// stored.
        /// </summary>
        private void SpeedReducerType_SelectedItemChanged(object sender, EventArgs e) {
            Models.Data.SpeedReducer = this.SpeedReducerType.SelectedIndex;
            Models.Gear_form_data.Page7.SpeedReducer_type = this.SpeedReducerType.SelectedIndex;
            Services.Calculator.step4();
            this.KALPHA.Text = Services.Calculator.RoundOff(Models.Data.Kalpha, this.kalpha_precision).ToString();
            this.EEQ.Text = Services.Calculator.RoundOff(Models.Data.Eeq, this.precision).ToString();
            this.minsigmac0.Text = Services.Calculator.RoundOff(Models.Data.MinSigmaC, this.precision).ToString();
            this.DesignTorque.Text = Services.Calculator.RoundOff(Models.Data.Design_torque, this.precision).ToString();
            this.cntrdist.Text = Services.Calculator.RoundOff(Models.Data.CentreDistance, this.precision).ToString();
            this.pd.Text = Services.Calculator.RoundOff(Models.Data.Pinion_diameter1, this.precision).ToString();
            this.pv.Text = Services.Calculator.RoundOff(Models.Data.Pinion_velocity1, this.precision).ToString();
            // Saves the same rounded values shown on screen, so a later afterAppearing redisplays
            // exactly them.
            Models.Gear_form_data.Page7.Kalpha = Services.Calculator.RoundOff(Models.Data.Kalpha, this.kalpha_precision);
            Models.Gear_form_data.Page7.Eeq1 = Services.Calculator.RoundOff(Models.Data.Eeq, this.precision);
            Models.Gear_form_data.Page7.Min_sigmac = Services.Calculator.RoundOff(Models.Data.MinSigmaC, this.precision);
            Models.Gear_form_data.Page7.Design_torque = Services.Calculator.RoundOff(Models.Data.Design_torque, this.precision);
            Models.Gear_form_data.Page7.Centre_distance = Services.Calculator.RoundOff(Models.Data.CentreDistance, this.precision);
            Models.Gear_form_data.Page7.Pinion_diameter = Services.Calculator.RoundOff(Models.Data.Pinion_diameter1, this.precision);
            Models.Gear_form_data.Page7.Pinion_velocity = Services.Calculator.RoundOff(Models.Data.Pinion_velocity1, this.precision);
        }
        
        /// <summary>
        /// Copies each saved Page7 value into its control and skips fields that are still NaN, so
        /// those controls keep their current text.
        /// </summary>
        public void afterAppearing() {
            if (!Models.Gear_form_data.Page7.SpeedReducer_type.Equals(double.NaN)) {
                this.SpeedReducerType.SelectedIndex = (int)Models.Gear_form_data.Page7.SpeedReducer_type;
            }
            if (!Models.Gear_form_data.Page7.Zi.Equals(double.NaN)) {
                this.zi.Text = Models.Gear_form_data.Page7.Zi.ToString();
            }
            if (!Models.Gear_form_data.Page7.Kalpha.Equals(double.NaN)) {
                this.KALPHA.Text = Models.Gear_form_data.Page7.Kalpha.ToString();
            }
            if (!Models.Gear_form_data.Page7.Eeq1.Equals(double.NaN)) {
                this.EEQ.Text = Models.Gear_form_data.Page7.Eeq1.ToString();
            }
            if (!Models.Gear_form_data.Page7.Min_sigmac.Equals(double.NaN)) {
                this.minsigmac0.Text = Models.Gear_form_data.Page7.Min_sigmac.ToString();
            }
            if (!Models.Gear_form_data.Page7.Design_torque.Equals(double.NaN)) {
                this.DesignTorque.Text = Models.Gear_form_data.Page7.Design_torque.ToString();
            }
            if (!Models.Gear_form_data.Page7.Centre_distance.Equals(double.NaN)) {
                this.cntrdist.Text = Models.Gear_form_data.Page7.Centre_distance.ToString();
            }
            if (!Models.Gear_form_data.Page7.Pinion_diameter.Equals(double.NaN)) {
                this.pd.Text = Models.Gear_form_data.Page7.Pinion_diameter.ToString();
            }
            if (!Models.Gear_form_data.Page7.Pinion_velocity.Equals(double.NaN)) {
                this.pv.Text = Models.Gear_form_data.Page7.Pinion_velocity.ToString();
            }
        }
        
        /// <summary>
        /// Grows the button to 110% and back over 150 ms each, then pushes KdKc with animation. Any
        /// exception is swallowed, leaving the user on this page with no message.
        /// </summary>
        private async void submit_ClickedAsync(object sender, EventArgs e) {
            try {
                await this.proceed.ScaleTo(1.10, 150, Easing.CubicInOut);
                await this.proceed.ScaleTo(1, 150, Easing.CubicInOut);
                await this.Navigation.PushAsync(new KdKc(), true);
            }
            catch (Exception) {
            }
        }
    }
}
