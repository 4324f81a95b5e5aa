/*
 * Runs a gear design calculation in steps, as static methods that read and write shared static
 * state on Data, Pinion and Gear rather than passing values. Torque and allowable stresses come
 * first, then the centre distance and pitch-line velocity, then the dynamic and load concentration
 * factors, the form factors, the standard module and the teeth count, and finally a contact or
 * bending stress check. The methods depend on one another's outputs, so they must run in that
 * order. step1 feeds step2, step3 must run for both the pinion and the gear before step4, SetThita
 * and SetPhi must precede Setkc, setFormFactor must precede setModule, and SetThita must precede
 * checkFailures. NewVals reports whether the combined factor changed, which tells the caller
 * whether to recompute from step2.
 */
using System;
using Gears.Models;
using Gears.Services;
using Gears.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gears.Services
{
	/* class Calculator help with the required calculations
	 * in getprecision method it set the precision for the round method
     * in step methods it process the calcualtion for each step given in the reference
     * also have multiple others methods that deal difference tasks and operations
	 */
	class Calculator
    {
		/* getprecision method will set the significant number */
        static int precision = 4;
        static int counter = 0;

		/* setting static basis for the significant of floating number*/
        public static string getprecision() {
			// Builds a format pattern with one zero per decimal place; with precision 4 the result
			// is "0.0000".
			string temp = "0.";
			for (int i = 0; i < precision; ++i) {
				temp = temp + "0";
			}
			return temp;
		}

	    /* Step1 quantities for primary knowledge  */
		public static void step1()
		{
			// Pinion torque is power scaled by 6e7 over angular speed 2πn. For example, Pwr 10 and
			// P_rpm1 1000 give 6e8 / 6283.19 ≈ 95492.97.
			Data.Pinion_torque = (6.0E7 * Data.Pwr) / (2 * Math.PI * Data.P_rpm1);
		}

		/* Step 2 it get design torque used in later method calls for other calculation */
		public static void step2()
		{
			// Hstorque is a percentage surcharge, so 20 multiplies by 1.2. For example, 95493 ×
			// 1.3 × 1.2 ≈ 148969.08. Kd_kc may later be lowered by NewVals, which makes this step
			// worth repeating.
			Data.Design_torque = Data.Pinion_torque * Data.Kd_kc * (1 + Data.Hstorque / 100);
			// Later steps (step4, setModule, checkFailures) all read this value rounded to
			// precision decimal places.
			Data.Design_torque = Math.Round(Data.Design_torque, precision);
		}
		/* step 3 steel layout  types pinion/gear n checks bhn*/
		public static void step3(int type)
		{
			// type 0 computes the pinion; any other value computes the gear with the same rules
			// applied to Gear fields and G_rpm1.
			int id;
			if (type == 0)
			{
				// Load cycles are rpm × hours × 60. For example, 1000 rpm over 10000 hours gives
				// 6e8 cycles.
				Pinion.Life_cycle = Data.P_rpm1 * Pinion.Hrs * 60;
				// Life factors shrink as cycles grow past 1e7. With 6e8 cycles the ratio is 1/60,
				// so Kcl1 ≈ 60^(-1/6) ≈ 0.505 and Kbl1 ≈ 60^(-1/9) ≈ 0.635. They are only replaced
				// by the constants below for material ids 4 to 14.
				Pinion.Kcl1 = Math.Pow(Math.Pow(10, 7) / Pinion.Life_cycle, 1D / 6);
				Pinion.Kbl1 = Math.Pow(Math.Pow(10, 7) / Pinion.Life_cycle, 1.0 / 9);
				Pinion.K_sigma1 = 1.2;
				//Case Hrc or bhn
				id = Pinion.MaterialType1;
				// Only material ids 4 through 14 get the fixed life factors and the 1.5 stress
				// concentration. Every other id keeps the formula values and K_sigma1 of 1.2.
				if (id > 3 && id < 15)
				{
					/* assume long life= 10^7 cycle */
					if (Pinion.Bhn <= 350)
					{
						// At hardness up to 350 and at least 1e7 cycles, both factors are clamped
						// to 1. Below 1e7 cycles the formula gives values above 1.
						if (Pinion.Life_cycle >= Math.Pow(10, 7))
						{
							Pinion.Kcl1 = 1;
							Pinion.Kbl1 = 1;
						}
					}
					else
					{
						// Above 350 hardness the fixed values apply only from 2.5e8 cycles.
						// Between 1e7 and 2.5e8 the formula values stay.
						if (Pinion.Life_cycle >= 25 * Math.Pow(10, 7))
						{
							Pinion.Kcl1 = 0.585;
							Pinion.Kbl1 = 0.7;
						}
					}
					// Every heat treatment except 3 raises the concentration factor. This branch
					// is inside the material range check, so outside that range it stays 1.2.
					if (Pinion.HeatTreatment1 != 3)
					{
						Pinion.K_sigma1 = 1.5;
					}
				}
				//End of case bhn n HRC H not defined yet the CB only!
				if (Pinion.Bhn_check)
				{
					// The hardness used is Bhn or Hrc, chosen by Bhn_check. The coefficient is Cb
					// or Cr, chosen by Cb_check. The result is scaled by the contact life factor.
					Pinion.Sigmac = Pinion.Cb_check ? Pinion.Cb * Pinion.Bhn * Pinion.Kcl1 : Pinion.Cr * Pinion.Bhn * Pinion.Kcl1;
				}
				else
				{
					Pinion.Sigmac = Pinion.Cb_check ? Pinion.Cb * Pinion.Hrc * Pinion.Kcl1 : Pinion.Cr * Pinion.Hrc * Pinion.Kcl1;
				}
				// Allowable bending stress. For example, Endurance 300, Kbl1 1, K_sigma1 1.5 and
				// Safety_factor 2 give 1.4 × 300 / 3 = 140.
				Pinion.Sigmab = 1.4 * Pinion.Endurance * Pinion.Kbl1 / (Pinion.K_sigma1 * Pinion.Safety_factor);

			}
			else
			{
				// Mirrors the pinion branch exactly, except that cycles use the gear speed G_rpm1.
				Gear.Life_cycle = Data.G_rpm1 * Gear.Hrs * 60;
				Gear.Kcl1 = Math.Pow(Math.Pow(10, 7) / Gear.Life_cycle, 1D / 6);
				Gear.Kbl1 = Math.Pow(Math.Pow(10, 7) / Gear.Life_cycle, 1.0 / 9);
				Gear.K_sigma1 = 1.2;
				//Case Hrc or bhn
				id = Gear.MaterialType1;
				if (id > 3 && id < 15)
				{
					/* assume long life= 10^7 cycle */
					if (Gear.Bhn <= 350)
					{
						if (Gear.Life_cycle >= Math.Pow(10, 7))
						{
							Gear.Kcl1 = 1;
							Gear.Kbl1 = 1;
						}
					}
					else
					{
						if (Gear.Life_cycle >= 25 * Math.Pow(10, 7))
						{
							Gear.Kcl1 = 0.585;
							Gear.Kbl1 = 0.7;
						}
					}
					if (Gear.HeatTreatment1 != 3)
					{
						Gear.K_sigma1 = 1.5;
					}
				}
				//End of case bhn n HRC H not defined yet the CB only!
				if (Gear.Bhn_check)
				{

					Gear.Sigmac = Gear.Cb_check ? Gear.Cb * Gear.Bhn * Gear.Kcl1 : Gear.Cr * Gear.Bhn * Gear.Kcl1;
				}
				else
				{
					Gear.Sigmac = Gear.Cb_check ? Gear.Cb * Gear.Hrc * Gear.Kcl1 : Gear.Cr * Gear.Hrc * Gear.Kcl1;
				}
				Gear.Sigmab = 1.4 * Gear.Endurance * Gear.Kbl1 / (Gear.K_sigma1 * Gear.Safety_factor);
			}

		}

		public static void step4()
		{
			// Angles are passed to Math.Sin and Math.Cos, so P_angle1 and H_angle1 must be in
			// radians. For 20° (0.349 rad), sin 40° ≈ 0.643, so Kalpha ≈ sqrt(0.544) ≈ 0.738.
			double s = 0.35 / Math.Sin(2 * Data.P_angle1);
			Data.Kalpha = Math.Pow(s, 0.5);
			// Combined modulus 2E1E2/(E1+E2). When both materials have the same modulus E, the
			// result is E.
			Data.Eeq = 2 * Pinion.Elasticity * Gear.Elasticity / (Pinion.Elasticity + Gear.Elasticity);
			// The lower of the two allowable contact stresses governs the size, which is why step3
			// must have run for both members first.
			Data.MinSigmaC = Math.Min(Pinion.Sigmac, Gear.Sigmac);
			if (Data.Gear_type == 0)
			{
				if (1 == Data.SpeedReducer)
				{
					// A reducer scales by (Ratio + 1) and an increaser by (Ratio − 1). The cube
					// root result is rounded and truncated to an int before the step up to a
					// multiple of 5.
					Data.CentreDistance = (int)Math.Round((Data.Ratio + 1) * Math.Pow(
						Math.Pow(Data.Kalpha / Data.MinSigmaC, 2) * Data.Eeq * Data.Design_torque / (Data.Ratio * Data.Zi), 1 / 3.0));
				}
				else
				{
					//speed increaser
					Data.CentreDistance = (int)Math.Round(((Data.Ratio - 1) * Math.Pow(
						Math.Pow(Data.Kalpha / Data.MinSigmaC, 2) * Data.Eeq * Data.Design_torque / (Data.Ratio * Data.Zi), 1 / 3.0)));
				}
			}
			else
			{
				//helical
				if (1 == Data.SpeedReducer)
				{
					// For helical gears the only change is that Kalpha is multiplied by cos of the
					// helix angle before squaring.
					s = Data.Kalpha * Math.Cos(Data.H_angle1) / Data.MinSigmaC;
					Data.CentreDistance = (int)Math.Round((Data.Ratio + 1) * Math.Pow(Math.Pow(s, 2) * Data.Eeq * Data.Design_torque / (Data.Ratio * Data.Zi), 1 / 3.0));

				}
				else
				{
					s = Data.Kalpha * Math.Cos(Data.H_angle1) / Data.MinSigmaC;
					Data.CentreDistance = (int)Math.Round((Data.Ratio - 1) * Math.Pow(Math.Pow(s, 2) * Data.Eeq * Data.Design_torque / (Data.Ratio * Data.Zi), 1 / 3.0));


				}

			}

			// Raises the distance to the next multiple of 5 at or above it. For example, 132
			// becomes 135 and 135 stays 135.
			while (Data.CentreDistance % 5 != 0)
			{
				Data.CentreDistance++;
			}
			// Pitch diameter from centre distance. For example, 135 with Ratio 3.5 gives 270 / 4.5
			// = 60.
			Data.Pinion_diameter1 = 2 * Data.CentreDistance / (1 + Data.Ratio);
			// Angular speed 2πn/60 times radius d/2000. For example, d 60 at 1000 rpm gives 104.72
			// × 0.03 ≈ 3.14.
			Data.Pinion_velocity1 = 2 * Math.PI * Data.P_rpm1 / 60 * (Data.Pinion_diameter1 / 2000);
        }

		/* in step 5 we calculate the dynamic factor using the journal Table */
		public static bool Calc_kd()
		{
			/* case of spur */
			if (Data.Gear_type == 0)
			{
				// Returns true once Kd is set and false when no range matches; on false Kd keeps
				// its previous value. Spur qualities 6 and 9 are decided here regardless of
				// hardness, while qualities 7 and 8 depend on Pinion.Bhn below. For example,
				// quality 7 at 3.14 with Bhn 300 gives 1.45.
				switch (Data.SpurQual)
				{
					/* nested switch statement */
					case 6:
						if ((Data.Pinion_velocity1).CompareTo(3.0) >= 0 && (Data.Pinion_velocity1).CompareTo(8.0) < 0)
						{
							Data.Kd = 1.2;
							return true;
						}
						if ((Data.Pinion_velocity1).CompareTo(8.0) >= 0 && (Data.Pinion_velocity1).CompareTo(12.0) < 0)
						{
							Data.Kd = 1.3;
							return true;
						}
						break;
					case 9:
						if ((Data.Pinion_velocity1).CompareTo(1.0) < 0) {
							Data.Kd = 1.2;
							return true;
						}
						// This upper bound is inclusive, unlike the other ranges, so a velocity of
						// exactly 3.0 gives 1.3.
						if ((Data.Pinion_velocity1).CompareTo(1.0) >= 0 && (Data.Pinion_velocity1).CompareTo(3.0) <= 0)
						{
							Data.Kd = 1.3;
							return true;
						}
						break;
					
				}
				/* Case of Bhn min of gears are lower than 350 */
				if (Pinion.Bhn.CompareTo(350) <= 0)
				{
					switch (Data.SpurQual)
					{
						case 7:

							if ((Data.Pinion_velocity1).CompareTo(1.0) >= 0 && (Data.Pinion_velocity1).CompareTo(3.0) < 0)
							{
								Data.Kd = 1.25;
								return true;
							}
							if ((Data.Pinion_velocity1).CompareTo(3.0) >= 0 && (Data.Pinion_velocity1).CompareTo(8.0) < 0)
							{
								Data.Kd = 1.45;
								return true;
							}
							if ((Data.Pinion_velocity1).CompareTo(8.0) >= 0 && (Data.Pinion_velocity1).CompareTo(12.0) < 0)
							{
								Data.Kd = 1.55;
								return true;
							}
							break;
						case 8:

							if ((Data.Pinion_velocity1).CompareTo(1.0) >= 0 && (Data.Pinion_velocity1).CompareTo(3.0) < 0)
							{
								Data.Kd = 1.35;
								return true;
							}
							if ((Data.Pinion_velocity1).CompareTo(3.0) >= 0 && (Data.Pinion_velocity1).CompareTo(8.0) < 0)
							{
								Data.Kd = 1.55;
								return true;
							}
							// Velocities below 1 give 1 for quality 8 only. Quality 7 below 1, and
							// any quality at 12 or above, return false.
							if ((Data.Pinion_velocity1).CompareTo(1.0) < 0)
							{

								Data.Kd = 1;
								return true;
							}
							break;
					}
				}
				else
				{
					switch (Data.SpurQual)
					{
						case 7:
							if ((Data.Pinion_velocity1).CompareTo(1.0) >= 0 && (Data.Pinion_velocity1).CompareTo(3.0) < 0)
							{
								Data.Kd = 1.2;
								return true;
							}
							if ((Data.Pinion_velocity1).CompareTo(3.0) >= 0 && (Data.Pinion_velocity1).CompareTo(8.0) < 0)
							{
								Data.Kd = 1.3;
								return true;
							}
							if ((Data.Pinion_velocity1).CompareTo(8.0) >= 0 && (Data.Pinion_velocity1).CompareTo(12.0) < 0)
							{
								Data.Kd = 1.4;
								return true;
							}
							break;
						case 8:
							if ((Data.Pinion_velocity1).CompareTo(1.0) >= 0 && (Data.Pinion_velocity1).CompareTo(3.0) < 0)
							{
								Data.Kd = 1.3;
								return true;
							}
							if ((Data.Pinion_velocity1).CompareTo(3.0) >= 0 && (Data.Pinion_velocity1).CompareTo(8.0) < 0)
							{
								Data.Kd = 1.4;
								return true;
							}
							if ((Data.Pinion_velocity1).CompareTo(1.0) < 0)
							{
								Data.Kd = 1;
								return true;
							}
							break;
					}
				}


			}
			else
			{
				//HELICAL

				switch (Data.SpurQual)
				{
					// This hardness-independent switch handles helical gears the same way as spur
					// gears. Quality 6 from 3 up to 12 and quality 9 up to 3 return here, before
					// the hardness tables are reached.
					case 6:
						if ((Data.Pinion_velocity1).CompareTo(3.0) >= 0 && (Data.Pinion_velocity1).CompareTo(8.0) < 0)
						{
							Data.Kd = 1.2;
							return true;
						}
						if ((Data.Pinion_velocity1).CompareTo(8.0) >= 0 && (Data.Pinion_velocity1).CompareTo(12.0) < 0)
						{
							Data.Kd = 1.3;
							return true;
						}
						break;
					case 9:
						if ((Data.Pinion_velocity1).CompareTo(1.0) < 0)
						{
							Data.Kd = 1.2;
							return true;
						}
						if ((Data.Pinion_velocity1).CompareTo(1.0) >= 0 && (Data.Pinion_velocity1).CompareTo(3.0) <= 0)
						{
							Data.Kd = 1.3;
							return true;
						}
						break;
				}

				/*  Case Where Gear and  Pinion tooth HBn  <= 350 */
				/* For helical solving the following cases */
				/*  6,7, 8,9 quality numbers */
				if (Pinion.Bhn.CompareTo(350) <= 0)
				{
					switch (Data.SpurQual)
					{
						// Because the earlier switch already returned for 3 up to 12, this case
						// effectively decides only velocities from 12 up to 25.
						case 6:
							if ((Data.Pinion_velocity1).CompareTo(3.0) >= 0)
							{
								if ((Data.Pinion_velocity1).CompareTo(8.0) < 0)
								{
									Data.Kd = 1.0;
									return true;
								}
							}
							if ((Data.Pinion_velocity1).CompareTo(8.0) >= 0)
							{
								if ((Data.Pinion_velocity1).CompareTo(12.0) < 0)
								{
									Data.Kd = 1.1;
									return true;
								}
							}
							if ((Data.Pinion_velocity1).CompareTo(12.0) >= 0)
							{
								if ((Data.Pinion_velocity1).CompareTo(18.0) < 0)
								{
									Data.Kd = 1.2;
									return true;
								}
							}
							if ((Data.Pinion_velocity1).CompareTo(18.0) >= 0 && (Data.Pinion_velocity1).CompareTo(25.0) < 0)
							{
								Data.Kd = 1.4;
								return true;
							}
							break;
						case 7:
							// Velocities below 0.1 match no range, so the method returns false for
							// them.
							if ((Data.Pinion_velocity1).CompareTo(0.1) >= 0)
							{
								if ((Data.Pinion_velocity1).CompareTo(3.0) < 0)
								{
									Data.Kd = 1.0;
									return true;
								}
							}
							if ((Data.Pinion_velocity1).CompareTo(3.0) >= 0)
							{
								if ((Data.Pinion_velocity1).CompareTo(8.0) < 0)
								{
									Data.Kd = 1.0;
									return true;
								}
							}
							if ((Data.Pinion_velocity1).CompareTo(8.0) >= 0)
							{
								if ((Data.Pinion_velocity1).CompareTo(12.0) < 0)
								{
									Data.Kd = 1.2;
									return true;
								}
							}
							if ((Data.Pinion_velocity1).CompareTo(12.0) >= 0)
							{
								if ((Data.Pinion_velocity1).CompareTo(18.0) < 0)
								{
									Data.Kd = 1.3;
									return true;
								}
							}
							if ((Data.Pinion_velocity1).CompareTo(18.0) >= 0 && (Data.Pinion_velocity1).CompareTo(25.0) < 0)
							{
								Data.Kd = 1.5;
								return true;
							}
							break;
						case 8:
							if ((Data.Pinion_velocity1).CompareTo(0.1) >= 0)
							{
								if ((Data.Pinion_velocity1).CompareTo(3.0) < 0)
								{
									Data.Kd = 1.1;
									return true;
								}
							}
							if ((Data.Pinion_velocity1).CompareTo(3.0) >= 0)
							{
								if ((Data.Pinion_velocity1).CompareTo(8.0) < 0)
								{
									Data.Kd = 1.3;
									return true;
								}
							}
							if ((Data.Pinion_velocity1).CompareTo(8.0) >= 0 && (Data.Pinion_velocity1).CompareTo(12.0) < 0)
							{
								Data.Kd = 1.4;
								return true;
							}
							break;
						// The earlier switch already returned for velocities up to 3, so only 3 <
						// v ≤ 8 is decided here; 8 itself is included.
						case 9:
							if ((Data.Pinion_velocity1).CompareTo(0.1) >= 0)
							{
								if ((Data.Pinion_velocity1).CompareTo(3.0) < 0)
								{
									Data.Kd = 1.2;
									return true;
								}
							}
							if ((Data.Pinion_velocity1).CompareTo(3.0) >= 0)
							{
								if ((Data.Pinion_velocity1).CompareTo(8.0) <= 0)
								{
									Data.Kd = 1.4;
									return true;
								}
							}
							break;
					}
				}
				else
				{
					switch (Data.SpurQual)
					{
						case 6:
							if ((Data.Pinion_velocity1).CompareTo(3.0) >= 0)
							{
								if ((Data.Pinion_velocity1).CompareTo(8.0) < 0)
								{
									Data.Kd = 1.0;
									return true;
								}
							}
							if ((Data.Pinion_velocity1).CompareTo(8.0) >= 0)
							{
								if ((Data.Pinion_velocity1).CompareTo(12.0) < 0)
								{
									Data.Kd = 1.0;
									return true;
								}
							}
							if ((Data.Pinion_velocity1).CompareTo(12.0) >= 0)
							{
								if ((Data.Pinion_velocity1).CompareTo(18.0) < 0)
								{
									Data.Kd = 1.1;
									return true;
								}
							}
							if ((Data.Pinion_velocity1).CompareTo(18.0) >= 0 && (Data.Pinion_velocity1).CompareTo(25.0) < 0)
							{
								Data.Kd = 1.2;
								return true;
							}
							break;
						case 7:
							if ((Data.Pinion_velocity1).CompareTo(0.1) >= 0)
							{
								if ((Data.Pinion_velocity1).CompareTo(3.0) < 0)
								{
									Data.Kd = 1.0;
									return true;
								}
							}
							if ((Data.Pinion_velocity1).CompareTo(3.0) >= 0)
							{
								if ((Data.Pinion_velocity1).CompareTo(8.0) < 0)
								{
									Data.Kd = 1.0;
									return true;
								}
							}
							if ((Data.Pinion_velocity1).CompareTo(8.0) >= 0)
							{
								if ((Data.Pinion_velocity1).CompareTo(12.0) < 0)
								{
									Data.Kd = 1.1;
									return true;
								}
							}
							if ((Data.Pinion_velocity1).CompareTo(12.0) >= 0)
							{
								if ((Data.Pinion_velocity1).CompareTo(18.0) < 0)
								{
									Data.Kd = 1.3;
									return true;
								}
							}
							if ((Data.Pinion_velocity1).CompareTo(18.0) >= 0 && (Data.Pinion_velocity1).CompareTo(25.0) < 0)
							{
								Data.Kd = 1.5;
								return true;
							}
							break;
						case 8:
							if ((Data.Pinion_velocity1).CompareTo(0.1) >= 0)
							{
								if ((Data.Pinion_velocity1).CompareTo(3.0) < 0)
								{
									Data.Kd = 1.1;
									return true;
								}
							}
							if ((Data.Pinion_velocity1).CompareTo(3.0) >= 0)
							{
								if ((Data.Pinion_velocity1).CompareTo(8.0) < 0)
								{
									Data.Kd = 1.2;
									return true;
								}
							}
							if ((Data.Pinion_velocity1).CompareTo(8.0) >= 0 && (Data.Pinion_velocity1).CompareTo(12.0) < 0)
							{
								Data.Kd = 1.3;
								return true;
							}
							break;
						case 9:
							if ((Data.Pinion_velocity1).CompareTo(0.1) >= 0)
							{
								if ((Data.Pinion_velocity1).CompareTo(3.0) < 0)
								{
									Data.Kd = 1.2;
									return true;
								}
							}
							if ((Data.Pinion_velocity1).CompareTo(3.0) >= 0)
							{
								if ((Data.Pinion_velocity1).CompareTo(8.0) <= 0)
								{
									Data.Kd = 1.3;
									return true;
								}
							}
							break;
					}
				}
			}


			// Reached when the quality or velocity falls outside every table, for example spur
			// quality 6 below 3 or a quality other than 6 to 9.
			return false;
		}

		public static void SetThita()
		{
			// Width is Zi times the centre distance, and r is width over pinion diameter. For
			// example, Zi 0.3 with a = 135 gives B = 40.5, and with d = 60, r = 0.675. B is stored
			// for the stress check in checkFailures.
			double betta = Data.Zi * Data.CentreDistance;
			double r = betta / Data.Pinion_diameter1;
			Data.B = betta;
			Data.R = r;
			// Gear_position 0 uses its own table. For example, r 0.675 gives 1.1 and r ≥ 1.8 gives
			// 1.4. Other positions fall through to the Tooth_form table.
			if (0 == Data.Gear_position)//SHAFTS on both sides of SUPPORT...
			{
				if (r.CompareTo(1.0) < 0)
				{
					Data.Thita = 1.1;
					return;
				}
				if (r.CompareTo(1.0) >= 0)
				{

					if (r.CompareTo(1.6) < 0)
					{
						Data.Thita = 1.2;
						return;
					}
				}
				if (r.CompareTo(1.6) >= 0)
				{

					if (r.CompareTo(1.8) < 0)
					{
						Data.Thita = 1.3;
						return;
					}
				}

				Data.Thita = 1.4;//Bigger than or equal to 1.8
				return;

			}


			// A Tooth_form other than 0 to 2 leaves Thita at its previous value.
			switch (Data.Tooth_form)
			{
				case 0:
					/* individually checking serveral cases */
					if (r.CompareTo(1.0) < 0)
					{
						Data.Thita = 1.4;
						return;
					}
					if (r.CompareTo(1.0) >= 0 && r.CompareTo(1.6) < 0)
					{
						Data.Thita = 1.4;
						return;
					}
					if (r.CompareTo(1.6) >= 0 && r.CompareTo(1.8) < 0)
					{
						Data.Thita = 1.5;
						return;
					}

					Data.Thita = 1.5;//Bigger than or equal to 1.8
					return;
				case 1:
					/* individually checking serveral cases */
					if (r.CompareTo(1.0) < 0)
					{
						Data.Thita = 1.3;
						return;
					}
					if (r.CompareTo(1.0) >= 0 && r.CompareTo(1.6) < 0)
					{
						Data.Thita = 1.4;
						return;
					}
					if (r.CompareTo(1.6) >= 0 && r.CompareTo(1.8) < 0)
					{
						Data.Thita = 1.4;
						return;
					}
					Data.Thita = 1.5;//Bigger than or equal to 1.8
					return;
				case 2:
					/* individually checking serveral cases */
					if (r.CompareTo(1.0) < 0)
					{
						Data.Thita = 1.3;
						return;
					}
					if (r.CompareTo(1.0) >= 0 && r.CompareTo(1.6) < 0)
					{
						Data.Thita = 1.3;
						return;
					}
					if (r.CompareTo(1.6) >= 0 && r.CompareTo(1.8) < 0)
					{
						Data.Thita = 1.4;
						return;
					}
					Data.Thita = 1.5;//Bigger than or equal to 1.8
					break;


			}

		}

		public static void SetPhi()
		{
			// A Load_consistency other than 0 to 2 leaves Phi unchanged.
			switch (Data.Load_consistency)
			{

				case 0:
					Data.Phi = 1;
					break;
				case 1:
					Data.Phi = 0.6;
					break;
				case 2:
					Data.Phi = 0.25;
					break;
			}
		}

		/* Setter method for kc value according to flow chart and references */
		public static void Setkc()
		{
			// When both members are harder than 350, Kc depends only on quality. Quality 6 uses
			// Thita, and other qualities keep the previous Kc.
			if (Gear.Bhn.CompareTo(350) > 0 && Pinion.Bhn.CompareTo(350) > 0)
			{
				switch (Data.SpurQual)
				{
					case 6:
						Data.Kc = Data.Thita;
						break;
					case 7:
						Data.Kc = 1;
						break;
					case 8:
						Data.Kc = 1.2;
						break;
					case 9:
						Data.Kc = 1.2;
						break;
				}

				return;
			}
			// Reached only if at least one member is not above 350. The early return therefore
			// fires when one hardness is exactly 350 and the other is at least 350, leaving Kc
			// unchanged.
			if (Gear.Bhn.CompareTo(350) >= 0 && Pinion.Bhn.CompareTo(350) >= 0)
            {
				return;
            }
			// Blends full concentration with load uniformity. For example, Thita 1.2 and Phi 0.6
			// give 1.2 × 0.4 + 0.6 = 1.08.
			Data.Kc = Data.Thita * (1 - Data.Phi) + Data.Phi;


		}

		public static int NewVals()
		{
			/* final torque factor */
			double temp = Data.Kd * Data.Kc;
			// Kd_kc is replaced only when the new product is not larger, and the method returns 0.
			// For example, Kd 1.45 with Kc 1.08 gives 1.566; if Kd_kc is 1.3, it returns 1 and
			// keeps 1.3. Because step2 uses Kd_kc, a replaced value changes Design_torque.
			if (temp <= Data.Kd_kc)
			{
				Data.Kd_kc = temp;
				return 0;
			}

			return 1;


		}

		public static void setFormFactor()
		{
			if (Data.Gear_type == 1) // 1=HELICAL
			{

				// Helical virtual teeth are z / cos³β. For example, 20 teeth at 15° gives 20 /
				// 0.901 ≈ 22.19, which becomes 22. Convert.ToInt32 rounds halves to even.
				Data.Virtual_teeth = Convert.ToInt32(Data.Teeth_num / Math.Pow(Math.Cos(Data.H_angle1), 3));
			}
			// For example, Ratio 3.5 with 20 teeth gives 70 gear teeth. Math.Round also rounds
			// halves to even here.
			Data.Zg = (int)Math.Round(Data.Ratio * Data.Teeth_num);
			/* round teeth number to nearest integer value */
			if (Data.Gear_type == 0)
			{
				switch (Data.Teeth_type)
				{
					case 0:
						// Form factor π(a − b/z). For example, type 0 with 20 teeth gives π(0.154
						// − 0.0456) ≈ 0.340. A Teeth_type outside 0 to 2 leaves both factors
						// unchanged.
						Pinion.Form_factor = Math.PI * (0.154 - 0.912 / Data.Teeth_num);
						Gear.Form_factor = Math.PI * (0.154 - 0.912 / Data.Zg);
						break;
					case 1:
						Pinion.Form_factor = Math.PI * (0.175 - 0.95 / Data.Teeth_num);
						Gear.Form_factor = Math.PI * (0.175 - 0.95 / Data.Zg);
						break;
					case 2:
						Pinion.Form_factor = Math.PI * (0.124 - 0.684 / Data.Teeth_num);
						Gear.Form_factor = Math.PI * (0.124 - 0.684 / Data.Zg);
						break;
				}
			}
			else
			{
				//HELICAL Virtual teeth number
				Data.Zgv = (int)Math.Round(Data.Ratio * Data.Virtual_teeth);
				/* round teeth number to nearest integer value */
				switch (Data.Teeth_type)
				{
					case 0:
						// Helical gears use virtual teeth counts on both members, with the gear's
						// count derived from the pinion's virtual count times the ratio.
						Pinion.Form_factor = Math.PI * (0.154 - 0.912 / Data.Virtual_teeth);
						Gear.Form_factor = Math.PI * (0.154 - 0.912 / (Data.Zgv));
						break;
					case 1:
						Pinion.Form_factor = Math.PI * (0.175 - 0.95 / Data.Virtual_teeth);
						Gear.Form_factor = Math.PI * (0.175 - 0.95 / (Data.Zgv));
						break;
					case 2:
						Pinion.Form_factor = Math.PI * (0.124 - 0.684 / Data.Virtual_teeth);
						Gear.Form_factor = Math.PI * (0.124 - 0.684 / (Data.Zgv));
						break;
				}
			}

		}

		/* setter method for the module value */
		public static void setModule()
		{
			/* set max beding stress allowed according to flow chart according to the case */
			Data.Sigmaby = Math.Min(Pinion.Sigmab * Pinion.Form_factor, Gear.Sigmab * Gear.Form_factor);
			/* calculate the denominator of the module formula */
			double s = Math.Cos(Data.P_angle1) * Data.Sigmaby * Data.Zi_m * Data.Teeth_num;
			// Cube root of 2T over cos α × allowable stress × Zi_m × z. The allowable stress is
			// the smaller product of bending stress and form factor across the two members.
			Data.Module1 = Math.Pow(2 * Data.Design_torque / (s), 1.0 / 3);
			if (Data.Gear_type == 1)
			{
				// For helical gears the module is scaled by 1.15 cos β.
				Data.Module1 = 1.15 * Math.Cos(Data.H_angle1) * Data.Module1;
			}

			/* three choices arrays value to maximize the accuracy and refine the results in flow chart manner */
			double[] one_arr = { 1.0, 1.25, 1.5, 2.0, 2.5, 3.0, 4.0, 5.0, 6.0, 7.0, 8.0, 10.0, 12.0, 16.0, 20.0 };
			double[] two_arr = { 1.125, 1.375, 1.75, 2.25, 2.75, 3.5, 4.5, 5.5, 7.0, 9.0, 11.0, 14.0, 18.0 };
			double[] three_arr = { 3.25, 3.75, 6.5 };
			// Each call fills one slot of Module_choice, so slots 0, 1 and 2 hold one candidate
			// per series.
			setModuleChoice(one_arr, 0);
			setModuleChoice(two_arr, 1);
			setModuleChoice(three_arr, 2);


		}

		/// <summary>
		/// Stores the first array entry that is at least Module1. For example, 2.3 picks 2.5, 2.75
		/// and 3.25 from the three series. The i + 1 check lets the last entry be chosen. If
		/// Module1 exceeds the last entry, the slot keeps its old value.
		/// </summary>
		public static void setModuleChoice(double[] arr, int index)
		{
			for (int i = 0; i < arr.Length - 1; i++)
			{
				if ((Data.Module1).CompareTo(arr[i]) <= 0)
				{
					Data.Module_choice[index] = arr[i];
					return;
				}
				if ((Data.Module1).CompareTo(arr[i]) > 0)
				{
					if ((Data.Module1).CompareTo(arr[i + 1]) <= 0)
					{
						Data.Module_choice[index] = arr[i + 1];
						return;
					}
				}
			}
		}

		public static int setPinionTeeth()
		{
			// Teeth count fitting the current centre distance and module, z = 2a / (m(1 + i)).
			// Helical gears multiply by cos β. Note that this reads Module1, not a Module_choice
			// entry.
			double s = 2 * Data.CentreDistance / (Data.Module1 * (1 + Data.Ratio));
			if (Data.Gear_type == 1)
			{
				s = s * Math.Cos(Data.H_angle1);
			}
			Data.Newzp = (int)Math.Round(s);
			// Together with the rounding above, this acts as a ceiling. For example, 24.3 becomes
			// 25 and exactly 24 stays 24.
			if (s.CompareTo(Data.Newzp) > 0)
			{
				Data.Newzp++;
			}
			// If the count did not exceed the existing Teeth_num, the existing value is kept and
			// the method returns 1. Otherwise Newzp holds the larger count and the method returns
			// 0.
			if (Data.Newzp <= Data.Teeth_num)
			{
				Data.Newzp = Data.Teeth_num;
				return 1;
			}

			return 0;
		}

		public static void setCentreDistance()
		{
			/* value rounding off reach flow chart  */
			Data.Teeth_num = (int)Math.Round(Data.Newzp);
			if (Data.Newzp - Data.Teeth_num > 0)
			{
				Data.Teeth_num++;
			}
			Data.Zg = (int)Math.Round(Data.Teeth_num * Data.Ratio);
			/* recalculate the centre distance using the new values */
			Data.CentreDistance = (int)Math.Round((Data.Module1 / 2) * (Data.Teeth_num + Data.Zg));
			Data.Pinion_diameter1 = Data.Teeth_num * Data.Module1;
			Data.Gear_diameter = Data.Zg * Data.Module1;
		}

		public static void checkFailures()
		{
			// Pinion harder than 350 gets a contact stress check; otherwise a bending stress check
			// runs. Each call updates only one of Crushing_stress and Bending_stress, so the other
			// keeps its earlier value.
			if ((Pinion.Bhn).CompareTo(350.0) > 0)
			{
				double s1, s2;
				if (Data.Gear_type == 1)
				{
					s1 = (Data.Kalpha * Math.Cos(Data.H_angle1) * (Data.Ratio + 1)) / Data.CentreDistance;
					// Uses B stored by SetThita, so SetThita must have run for this to reflect the
					// current design.
					s2 = Math.Sqrt((Data.Ratio + 1) / (Data.Ratio * Data.B) * Data.Eeq * Data.Design_torque);
				}
				else
				{
					s1 = (Data.Kalpha * (Data.Ratio + 1)) / Data.CentreDistance;
					s2 = Math.Sqrt((Data.Ratio + 1) / (Data.Ratio * Data.B) * Data.Eeq * Data.Design_torque);
				}
				Data.Crushing_stress = s1 * s2;
				return;
			}
			// The same expression as the module formula in setModule, solved for stress and using
			// the pinion form factor.
			Data.Bending_stress = (2 * Data.Design_torque) / (Math.Cos(Data.P_angle1) * Math.Pow(Data.Module1, 3) * Data.Zi_m * Data.Teeth_num * Pinion.Form_factor);
		}

		/* RoundOff precision towards the fore precision number */
		static public double RoundOff(double num, int precision)
		{
			// Rounds to the given number of decimal places; Math.Round with no mode rounds exact
			// halves to even.
			num = Math.Round(num, precision);
			return num;
		}
	}
}
