/*
 * Holds the working values of one gear calculation as process-wide static fields, each exposed
 * through a get/set property that reads and writes its field directly with no checks. Every
 * numeric field starts at 0 and the array at three zeros, so a value never set reads the same as
 * an entered zero. Because nothing is per instance, every caller sees the last value any other
 * caller wrote, and nothing in this class resets the fields between calculations.
 */
using Gears.Models.Gear_form_data;

namespace Gears.Models
{
    /// <summary>
    /// An ordinary class that holds only static members, so an instance created with new carries no
    /// data of its own; all access goes through the type name.
    /// </summary>
    class Data
    {

        /// <summary>
        /// Stored as int rather than bool, so any integer can be kept here; nothing in this class
        /// limits it to 0 or 1.
        /// </summary>
        private static int page1_nav_check = 0;

        /// <summary>
        /// Stored as int, while the Page1 value of the same name is a double; assigning a double
        /// here needs an explicit cast, which truncates toward zero (2.9 becomes 2), and casting
        /// NaN gives an unspecified int in an unchecked context.
        /// </summary>
        private static int gear_type = 0,gear_position=0;
        private static double gear_diameter = 0 ;
        /// <summary>
        /// Kalpha and Eeq also exist on Gear and Pinion as separate static fields, so writing
        /// Data.Kalpha leaves Gear.Kalpha and Pinion.Kalpha unchanged.
        /// </summary>
        private static double pwr = 0, ratio = 0, P_angle = 0, H_angle = 0, P_rpm = 0, G_rpm = 0, hstorque = 0, pinion_torque = 0, kd_kc = 0, design_torque = 0, kalpha = 0, eeq = 0;



        private static int speedReducer = 0;
        private static double zi = 0.0, minSigmaC = 0.0;
        /// <summary>
        /// An int, unlike the double Centre_distance on Page7; a cast from double truncates, so
        /// 127.8 becomes 127.
        /// </summary>
        private static int centreDistance = 0;

        private static double Pinion_diameter = 0.0, Pinion_velocity = 0.0;
        private static double spurQual = 0, GearQual = 0, kd = 0, b = 0, r = 0, thita = 0, phi = 0, kc = 0;

        private static int tooth_form = 0, load_consistency = 0, teeth_num = 0, virtual_teeth = 0, teeth_type = 0, zg = 0, zgv = 0;
        private static double zi_m = 0, module = 0, sigmaby = 0, newzp = 0, crushing_stress = 0, bending_stress = 0;
        /// <summary>
        /// Allocated once with three slots, all 0.0. The getter hands out this same array, so a
        /// caller that writes Module_choice[1] changes the shared copy for everyone, and an index
        /// outside 0 to 2 throws IndexOutOfRangeException.
        /// </summary>
        private static double[] module_choice = new double[3];

        public static int Gear_type { get => gear_type; set => gear_type = value; }
        public static double Pwr { get => pwr; set => pwr = value; }
        public static double Ratio { get => ratio; set => ratio = value; }
        public static double P_angle1 { get => P_angle; set => P_angle = value; }
        public static double H_angle1 { get => H_angle; set => H_angle = value; }
        public static double P_rpm1 { get => P_rpm; set => P_rpm = value; }
        public static double G_rpm1 { get => G_rpm; set => G_rpm = value; }
        public static double Hstorque { get => hstorque; set => hstorque = value; }
        public static double Pinion_torque { get => pinion_torque; set => pinion_torque = value; }
        public static double Kd_kc { get => kd_kc; set => kd_kc = value; }
        public static double Design_torque { get => design_torque; set => design_torque = value; }
        public static double Kalpha { get => kalpha; set => kalpha = value; }
        public static double Eeq { get => eeq; set => eeq = value; }
        public static int SpeedReducer { get => speedReducer; set => speedReducer = value; }
        public static double Zi { get => zi;  set => zi = value; }
        public static double MinSigmaC { get => minSigmaC; set => minSigmaC = value; }
        public static int CentreDistance { get => centreDistance; set => centreDistance = value; }
        public static double Pinion_diameter1 { get => Pinion_diameter; set => Pinion_diameter = value; }
        public static double Pinion_velocity1 { get => Pinion_velocity; set => Pinion_velocity = value; }
        public static double SpurQual { get => spurQual;  set => spurQual = value; }
        public static double GearQual1 { get => GearQual;  set => GearQual = value; }
        public static double Kd { get => kd;  set => kd = value; }
        public static double Kc { get => kc;  set => kc = value; }
        public static double Thita { get => thita; set => thita = value; }
        public static double Phi { get => phi;  set => phi = value; }
        public static int Gear_position { get => gear_position; set => gear_position = value; }
        public static int Tooth_form { get => tooth_form; set => tooth_form = value; }
        public static double B { get => b; set => b = value; }
        public static double R { get => r; set => r = value; }
        public static int Load_consistency { get => load_consistency; set => load_consistency = value; }
        public static int Teeth_type { get => teeth_type; set => teeth_type = value; }
        public static int Teeth_num { get => teeth_num; set => teeth_num = value; }
        public static int Virtual_teeth { get => virtual_teeth; set => virtual_teeth = value; }
        public static int Zg { get => zg; set => zg = value; }
        public static int Zgv { get => zgv; set => zgv = value; }
        public static double Zi_m { get => zi_m; set => zi_m = value; }
        public static double Module1 { get => module; set => module = value; }
        public static double Sigmaby { get => sigmaby; set => sigmaby = value; }
        /// <summary>
        /// The setter replaces the reference outright, so an array of any length, or null, can be
        /// stored; after a null assignment any indexed read throws NullReferenceException.
        /// </summary>
        public static double[] Module_choice { get => module_choice; set => module_choice = value; }
        public static double Newzp { get => newzp; set => newzp = value; }
        public static double Gear_diameter { get => gear_diameter; set => gear_diameter = value; }
        public static double Crushing_stress { get => crushing_stress; set => crushing_stress = value; }
        public static double Bending_stress { get => bending_stress; set => bending_stress = value; }
        public static int Page1_nav_check { get => page1_nav_check; set => page1_nav_check = value; }
    }
}
