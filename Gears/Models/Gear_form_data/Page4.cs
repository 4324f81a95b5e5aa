/*
 * Keeps the strength, hardness and life-factor entries for one wheel as static doubles that start
 * as NaN, so an entry not yet given can be found with double.IsNaN. Page6 declares the same
 * members with separate storage. No setter checks its input, so negatives, zero and NaN are all
 * accepted. A division by a zero Safety_factor gives infinity, or NaN when the numerator is also
 * zero.
 */
using System;

namespace Gears.Models.Gear_form_data
{
    class Page4
    {
        private static double safety_factor = Double.NaN;
        private static double Bhn = Double.NaN;
        private static double hrc = Double.NaN;
        private static double cb = Double.NaN;
        private static double cr = Double.NaN;
        private static double life_cycle = Double.NaN;
        private static double kbl = Double.NaN;
        private static double kcl = Double.NaN;
        private static double ksigma = Double.NaN;
        private static double sigmac = Double.NaN;
        private static double sigmab = Double.NaN;

        public static double Safety_factor { get => safety_factor; set => safety_factor = value; }
        public static double Bhn1 { get => Bhn; set => Bhn = value; }
        public static double Hrc { get => hrc; set => hrc = value; }
        public static double Cb { get => cb; set => cb = value; }
        public static double Cr { get => cr; set => cr = value; }
        public static double Life_cycle { get => life_cycle; set => life_cycle = value; }
        public static double Kbl { get => kbl; set => kbl = value; }
        public static double Kcl { get => kcl; set => kcl = value; }
        public static double Ksigma { get => ksigma; set => ksigma = value; }
        public static double Sigmac { get => sigmac; set => sigmac = value; }
        public static double Sigmab { get => sigmab; set => sigmab = value; }
    }
}
