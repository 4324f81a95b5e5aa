/*
 * Repeats Page3's member list exactly, with its own NaN-initialized static doubles, so a second
 * material's entries can be held alongside the first without either overwriting the other. Every
 * value stays NaN until it is assigned. Use double.IsNaN to test for that, because NaN == NaN is
 * false. Bhn1 and Hrs1 share one line of declarations but are independent fields. Values persist
 * for the life of the process, and nothing here clears them back to NaN.
 */
using System;

namespace Gears.Models.Gear_form_data
{
    class Page5
    {
        private static double Yield_tensile_strength = Double.NaN;
        private static double Ultimate_tensile_strength = Double.NaN;
        private static double Crushing_strength = Double.NaN;
        private static double Elasticity = Double.NaN;
        private static double Endurance = Double.NaN;
        private static double Bhn = Double.NaN; private static double Hrs = Double.NaN;
        private static double MaterialType = Double.NaN;
        private static double SteelType = Double.NaN;
        private static double HeatTreatment = Double.NaN;

        public static double Yield_tensile_strength1 { get => Yield_tensile_strength; set => Yield_tensile_strength = value; }
        public static double Ultimate_tensile_strength1 { get => Ultimate_tensile_strength; set => Ultimate_tensile_strength = value; }
        public static double Crushing_strength1 { get => Crushing_strength; set => Crushing_strength = value; }
        public static double Elasticity1 { get => Elasticity; set => Elasticity = value; }
        public static double Endurance1 { get => Endurance; set => Endurance = value; }
        public static double Bhn1 { get => Bhn; set => Bhn = value; }
        public static double Hrs1 { get => Hrs; set => Hrs = value; }
        public static double MaterialType1 { get => MaterialType; set => MaterialType = value; }
        public static double SteelType1 { get => SteelType; set => SteelType = value; }
        public static double HeatTreatment1 { get => HeatTreatment; set => HeatTreatment = value; }
    }
}
