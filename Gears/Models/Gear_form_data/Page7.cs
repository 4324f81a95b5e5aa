/*
 * Buffers the entries of the centre-distance step as static doubles initialized to NaN. Zi,
 * Kalpha, Eeq1 and Design_torque repeat names from Data, Page2 and Page8 but are separate fields.
 * Centre_distance is a double while Data.CentreDistance is an int, so carrying it over needs a
 * cast that truncates toward zero: 127.8 becomes 127. SpeedReducer_type is likewise an int on
 * Data.
 */
using System;

namespace Gears.Models.Gear_form_data
{
    class Page7
    {
        private static double speedReducer_type = Double.NaN;
        private static double zi = Double.NaN;
        private static double kalpha = Double.NaN;
        private static double Eeq = Double.NaN;
        private static double min_sigmac = Double.NaN;
        private static double design_torque= Double.NaN;
        private static double centre_distance = Double.NaN;
        private static double pinion_diameter = Double.NaN;
        private static double pinion_velocity = Double.NaN;

        public static double SpeedReducer_type { get => speedReducer_type; set => speedReducer_type = value; }
        public static double Zi { get => zi; set => zi = value; }
        public static double Kalpha { get => kalpha; set => kalpha = value; }
        public static double Eeq1 { get => Eeq; set => Eeq = value; }
        public static double Min_sigmac { get => min_sigmac; set => min_sigmac = value; }
        public static double Design_torque { get => design_torque; set => design_torque = value; }
        public static double Centre_distance { get => centre_distance; set => centre_distance = value; }
        public static double Pinion_diameter { get => pinion_diameter; set => pinion_diameter = value; }
        public static double Pinion_velocity { get => pinion_velocity; set => pinion_velocity = value; }
    }
}
