/*
 * Keeps the material and strength values for the gear as static fields behind plain get/set
 * properties, so a write stays visible to every later reader until it is overwritten. Numbers
 * start at 0 and the two flags at false, so an unset value cannot be told apart from zero. Pinion
 * has the same members one for one but separate storage, so gear and pinion values stay apart only
 * if callers write each class explicitly.
 */
namespace Gears.Models
{
    /// <summary>
    /// Static-only state: an instance created with new carries no data of its own.
    /// </summary>
    class Gear
    {
        public static int SteelType1 { get => SteelType; set => SteelType = value; }
        public static int HeatTreatment1 { get => HeatTreatment; set => HeatTreatment = value; }
        public static double Yield_tensile_strength1 { get => Yield_tensile_strength; set => Yield_tensile_strength = value; }
        public static double Ultimate_tensile_strength1 { get => Ultimate_tensile_strength; set => Ultimate_tensile_strength = value; }
        public static double Elasticity { get => elasticity; set => elasticity = value; }
        public static double Endurance { get => endurance; set => endurance = value; }
        public static double Bhn { get => bhn; set => bhn = value; }
        public static double Crushing_strength { get => crushing_strength; set => crushing_strength = value; }
        public static int MaterialType1 { get => MaterialType; set => MaterialType = value; }
        public static double Cb { get => cb; set => cb = value; }
        public static double Hrc { get => hrc; set => hrc = value; }
        public static double Cr { get => cr; set => cr = value; }
        public static double Life_cycle { get => life_cycle; set => life_cycle = value; }
        public static double Kbl1 { get => Kbl; set => Kbl = value; }
        public static double Kcl1 { get => Kcl; set => Kcl = value; }
        public static double Hrs { get => hrs; set => hrs = value; }
        public static double K_sigma1 { get => K_sigma; set => K_sigma = value; }
        public static double Safety_factor { get => safety_factor; set => safety_factor = value; }
        public static double Sigmac { get => sigmac; set => sigmac = value; }
        public static double Sigmab { get => sigmab; set => sigmab = value; }
        /// <summary>
        /// Kalpha and Eeq also exist on Data and Pinion as separate fields; setting one here does
        /// not change the others.
        /// </summary>
        public static double Kalpha { get => kalpha; set => kalpha = value; }
        public static double Eeq { get => eeq; set => eeq = value; }
        public static bool Cb_check { get => cb_check; set => cb_check = value; }
        public static bool Bhn_check { get => bhn_check; set => bhn_check = value; }
        public static double Form_factor { get => form_factor; set => form_factor = value; }

        /// <summary>
        /// The properties above refer to these fields. C# allows this in any declaration order, and
        /// the static initializers run before any property is first read.
        /// </summary>
        private static double hrs = 0, crushing_strength = 0, elasticity = 0,
                            endurance = 0, bhn = 0, cb = 0, cr = 0, hrc = 0,
                            life_cycle = 0, Kbl = 0, Kcl = 0, K_sigma = 0, safety_factor = 0,
                             sigmac = 0, sigmab = 0, kalpha = 0, eeq = 0;

        private static bool bhn_check = false, cb_check = false;
        private static int MaterialType = 0, SteelType = 0, HeatTreatment = 0; private static double Yield_tensile_strength = 0, Ultimate_tensile_strength = 0;

        private static double form_factor = 0;
    }
}
