/*
 * Buffers the module-calculation entries as static fields that start as NaN, except Form_14_5, a
 * string that starts as null. Reading Form_14_5 before it is set gives null, so calling a string
 * method on it throws NullReferenceException, whereas the NaN doubles carry through arithmetic
 * silently. Virtual_teeth is a double here but an int on Data, so a transfer needs a cast that
 * truncates toward zero.
 */
namespace Gears.Models.Gear_form_data
{
    class Page9
    {
        private static double zp = double.NaN;
        private static double form = double.NaN;
        private static string form_14_5 = null;
        private static double pinion_form_factor = double.NaN;
        private static double gear_form_factor=double.NaN;
        private static double zi_m = double.NaN;
        private static double minSigma_by = double.NaN;
        private static double module = double.NaN;
        private static double virtual_teeth = double.NaN;
        private static double zp_calculated = double.NaN;

        public static double Zp { get => zp; set => zp = value; }
        public static double Form { get => form; set => form = value; }
        public static double Pinion_form_factor { get => pinion_form_factor; set => pinion_form_factor = value; }
        public static double Gear_form_factor { get => gear_form_factor; set => gear_form_factor = value; }
        public static double Zi_m { get => zi_m; set => zi_m = value; }
        public static double MinSigma_by { get => minSigma_by; set => minSigma_by = value; }
        public static double Module { get => module; set => module = value; }
        public static string Form_14_5 { get => form_14_5; set => form_14_5 = value; }
        public static double Virtual_teeth { get => virtual_teeth; set => virtual_teeth = value; }
        public static double Zp_calculated { get => zp_calculated; set => zp_calculated = value; }
    }
}
