/*
 * Buffers the raw entries of the first input step as static doubles that start as NaN rather than
 * 0, so a field never filled can be detected with double.IsNaN. Arithmetic on an unfilled value
 * yields NaN, and any ordinary comparison with it is false.
 */
using System;

namespace Gears.Models.Gear_form_data
{
    class Page1
    {
        private static double gear_type = Double.NaN;
        private static double pwr = Double.NaN;
        private static double P_angle = Double.NaN;
        private static double H_angle = Double.NaN;
        private static double hangle_unit= Double.NaN;
        private static double P_rpm = Double.NaN;
        private static double G_rpm = Double.NaN;
        private static double ratio = Double.NaN;

        public static double Gear_type { get => gear_type; set => gear_type = value; }
        public static double Pwr { get => pwr; set => pwr = value; }
        public static double Pwr_unit { get => pwr_unit; set => pwr_unit = value; }
        public static double P_angle1 { get => P_angle; set => P_angle = value; }
        public static double H_angle1 { get => H_angle; set => H_angle = value; }
        public static double Hangle_unit { get => hangle_unit; set => hangle_unit = value; }
        public static double P_rpm1 { get => P_rpm; set => P_rpm = value; }
        public static double G_rpm1 { get => G_rpm; set => G_rpm = value; }
        public static double Ratio { get => ratio; set => ratio = value; }

        /// <summary>
        /// Although it is declared after the properties, this field is already NaN before any read,
        /// because static field initializers run before the class is first used.
        /// </summary>
        private static double pwr_unit = Double.NaN;
    }
}
