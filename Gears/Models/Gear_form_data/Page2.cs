/*
 * Holds the speed and torque entries of the second step as static doubles initialized to NaN, so
 * an unfilled entry can be detected with double.IsNaN and spreads NaN through any formula that
 * uses it. P_rpm1, G_rpm1 and Ratio repeat names from Page1 but are separate fields, so writing
 * one does not update the other.
 */
using System;

namespace Gears.Models.Gear_form_data
{
    class Page2
    {
        private static double P_rpm= Double.NaN;
        private static double G_rpm = Double.NaN;
        private static double hstorque = Double.NaN;
        private static double pinion_torque = Double.NaN;
        private static double kd_kc = Double.NaN;
        private static double design_torque = Double.NaN;
        private static double ratio = Double.NaN;

        public static double P_rpm1 { get => P_rpm; set => P_rpm = value; }
        public static double G_rpm1 { get => G_rpm; set => G_rpm = value; }
        public static double Hstorque { get => hstorque; set => hstorque = value; }
        public static double Pinion_torque { get => pinion_torque; set => pinion_torque = value; }
        public static double Kd_kc { get => kd_kc; set => kd_kc = value; }
        public static double Design_torque { get => design_torque; set => design_torque = value; }
        public static double Ratio { get => ratio; set => ratio = value; }
    }
}
