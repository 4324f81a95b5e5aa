/*
 * Holds the entries of the dynamic-load step as static doubles starting at NaN, so a missing input
 * is found with double.IsNaN rather than with ==. Coded choices such as Quality, Spur_position,
 * Load_type and Tooth_form are stored as doubles here, while Tooth_form is an int on Data. A cast
 * from double truncates toward zero, so 1.999 becomes 1.
 */
namespace Gears.Models.Gear_form_data
{
    /// <summary>
    /// Zi, Bhn, Hrc, Kd, Kc, B, R, Phi and Pinion_velocity share names with members on Data, Gear,
    /// Pinion or Page7, but each is its own static field here, so none of them follows the others
    /// automatically.
    /// </summary>
    class Page8
    {
        private static double quality = double.NaN;
        private static double kd = double.NaN;
        private static double zi = double.NaN;
        private static double b = double.NaN;
        private static double r = double.NaN;
        private static double spur_position = double.NaN;
        private static double theta = double.NaN;
        private static double phi = double.NaN;
        private static double load_type = double.NaN;
        private static double kc = double.NaN;
        private static double bhn = double.NaN;
        private static double hrc = double.NaN;
        private static double pinion_velocity = double.NaN;
        private static double tooth_form=double.NaN;

        public static double Quality { get => quality; set => quality = value; }
        public static double Kd { get => kd; set => kd = value; }
        public static double Zi { get => zi; set => zi = value; }
        public static double B { get => b; set => b = value; }
        public static double R { get => r; set => r = value; }
        public static double Spur_position { get => spur_position; set => spur_position = value; }
        public static double Theta { get => theta; set => theta = value; }
        public static double Phi { get => phi; set => phi = value; }
        public static double Load_type { get => load_type; set => load_type = value; }
        public static double Kc { get => kc; set => kc = value; }
        public static double Bhn { get => bhn; set => bhn = value; }
        public static double Hrc { get => hrc; set => hrc = value; }
        public static double Pinion_velocity { get => pinion_velocity; set => pinion_velocity = value; }
        public static double Tooth_form { get => tooth_form; set => tooth_form = value; }
    }
}
