/*
 * Unit tests for the design steps in Gears.Services.Calculator. Each case writes its inputs
 * straight into the static models Data, Pinion and Gear, calls one Calculator method and checks
 * the fields or result it gives. Inputs a case leaves alone keep what Phone.ResetModels gives
 * them, and the constructor runs that before every case, so no case sees another's values. Angles
 * go in as radians, and the expected numbers can be traced by hand from the inputs, as the
 * comments on the cases show.
 */
using System;
using Gears.Models;
using Gears.Services;
using Xunit;

namespace Gears.Tests
{
    // The rules that the design steps rest on, through Services.Calculator as the pages call it.
    public class CalculatorTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each case, so this runs before every case;
        /// the models are static and would otherwise carry one case's values into the next.
        /// </summary>
        public CalculatorTests() => Phone.ResetModels();

        /// <summary>
        /// Gear type 1 is the helical one. A combination the table lacks, such as spur quality 9 at
        /// 7.99 m/s or helical quality 8 at 20 m/s, returns false and leaves Kd at 0. A harder
        /// material lowers Kd: spur quality 7 at 5 m/s expects 1.45 at BHN 200 and 1.3 at BHN 400.
        /// </summary>
        [Theory]
        [InlineData(0, 6, 200, 5.0, true, 1.2)]
        [InlineData(0, 7, 200, 5.0, true, 1.45)]
        [InlineData(0, 7, 400, 5.0, true, 1.3)]
        [InlineData(0, 8, 200, 0.5, true, 1.0)]
        [InlineData(0, 9, 200, 7.99, false, 0)]
        [InlineData(1, 6, 200, 10.0, true, 1.3)]
        [InlineData(1, 6, 200, 15.0, true, 1.2)]
        [InlineData(1, 6, 400, 15.0, true, 1.1)]
        [InlineData(1, 8, 400, 20.0, false, 0)]
        public void Calc_kd_ReadsTheTableForQualityVelocityAndBhn(int gearType, double quality, double bhn, double velocity, bool found, double kd)
        {
            Data.Gear_type = gearType;
            Data.SpurQual = quality;
            Pinion.Bhn = bhn;
            Data.Pinion_velocity1 = velocity;
            Assert.Equal(found, Calculator.Calc_kd());
            Assert.Equal(kd, Data.Kd);
        }

        /// <summary>
        /// With CentreDistance and Pinion_diameter1 both 100, B comes out as Zi × 100 and the ratio
        /// B / diameter equals Zi. The rows therefore walk that ratio: for position 0 and tooth
        /// form 0, θ rises from 1.1 at 0.5 to 1.4 at 2.0, and position 1 expects larger values.
        /// </summary>
        [Theory]
        [InlineData(0, 0, 0.5, 1.1)]
        [InlineData(0, 0, 1.2, 1.2)]
        [InlineData(0, 0, 1.7, 1.3)]
        [InlineData(0, 0, 2.0, 1.4)]
        [InlineData(1, 0, 1.7, 1.5)]
        [InlineData(1, 1, 0.5, 1.3)]
        [InlineData(1, 2, 1.7, 1.4)]
        [InlineData(1, 2, 2.0, 1.5)]
        public void SetThita_FollowsPositionToothFormAndWidthToDiameter(int position, int toothForm, double zi, double thita)
        {
            Data.Gear_position = position;
            Data.Tooth_form = toothForm;
            Data.Zi = zi;
            Data.CentreDistance = 100;
            Data.Pinion_diameter1 = 100;
            Calculator.SetThita();
            Assert.Equal(zi * 100, Data.B);
            Assert.Equal(thita, Data.Thita);
        }

        /// <summary>
        /// When both BHN are 400, Kc follows the quality alone (6 → 1.4, 7 → 1.0, 8 → 1.2). With a
        /// pinion of BHN 200 it matches θ(1 − φ) + φ = 1.4 × 0.4 + 0.6 = 1.16. With the pinion at
        /// exactly 350 and the gear at 400, the preset 9 is expected to stay.
        /// </summary>
        [Theory]
        [InlineData(400, 400, 6, 1.4)]
        [InlineData(400, 400, 7, 1.0)]
        [InlineData(400, 400, 8, 1.2)]
        [InlineData(200, 400, 6, 1.16)]
        [InlineData(350, 400, 6, 9.0)]
        public void Setkc_TakesQualityWhenBothAreHardElseThetaAndPhi(double pinionBhn, double gearBhn, double quality, double kc)
        {
            Pinion.Bhn = pinionBhn;
            Gear.Bhn = gearBhn;
            Data.SpurQual = quality;
            Data.Thita = 1.4;
            Data.Phi = 0.6;
            Data.Kc = 9;
            Calculator.Setkc();
            Assert.Equal(kc, Data.Kc, 10);
        }

        /// <summary>
        /// Life is 1440 rpm × 60 × 20000 h = 1.728e9 cycles. Kcl and Kbl match (1e7 / N)^(1/6) ≈
        /// 0.424 and (1e7 / N)^(1/9) ≈ 0.564. σc matches Cb × BHN × Kcl = 2 × 190 × 0.4237 ≈
        /// 161.013, and σb matches 1.4 × 0.5642 × 90 / (1.2 × 2) ≈ 29.617.
        /// </summary>
        [Fact]
        public void Step3_BhnMaterialOfThePinion()
        {
            Data.P_rpm1 = 1440;
            Pinion.Hrs = 20000;
            Pinion.MaterialType1 = 0;
            Pinion.Bhn = 190;
            Pinion.Bhn_check = Pinion.Cb_check = true;
            Pinion.Cb = 2;
            Pinion.Endurance = 90;
            Pinion.Safety_factor = 2;
            Calculator.step3(0);
            Assert.Equal(1.728e9, Pinion.Life_cycle);
            Assert.Equal(0.424, Pinion.Kcl1, 3);
            Assert.Equal(0.564, Pinion.Kbl1, 3);
            Assert.Equal(1.2, Pinion.K_sigma1);
            Assert.Equal(161.013, Pinion.Sigmac, 3);
            Assert.Equal(29.617, Pinion.Sigmab, 3);
        }

        /// <summary>
        /// Argument 1 reads the gear's fields and counts cycles at G_rpm1: 360 × 60 × 20000 =
        /// 4.32e8. At that life the factors are a fixed 0.585 and 0.7. σc matches Cr × HRC × Kcl =
        /// 26.5 × 50 × 0.585 = 775.125, and σb matches 1.4 × Kbl × endurance / (Kσ × n) = 1.4 × 0.7
        /// × 297 / (1.5 × 2) = 97.02.
        /// </summary>
        [Fact]
        public void Step3_HrcMaterialOfTheGearInLongLifeAtTheGearsSpeed()
        {
            Data.P_rpm1 = 1440;
            Data.G_rpm1 = 360;
            Gear.Hrs = 20000;
            Gear.MaterialType1 = 5;
            Gear.HeatTreatment1 = 1;
            Gear.Bhn = 400;
            Gear.Hrc = 50;
            Gear.Cr = 26.5;
            Gear.Endurance = 297;
            Gear.Safety_factor = 2;
            Calculator.step3(1);
            Assert.Equal(4.32e8, Gear.Life_cycle);
            Assert.Equal(0.585, Gear.Kcl1);
            Assert.Equal(0.7, Gear.Kbl1);
            Assert.Equal(1.5, Gear.K_sigma1);
            Assert.Equal(775.125, Gear.Sigmac, 6);
            Assert.Equal(97.02, Gear.Sigmab, 6);
        }

        /// <summary>
        /// Material 4 at BHN 300 is used here. At 20000 h the pinion sees 1.728e9 cycles, past 1e7,
        /// so Kcl is 1. At 100 h it sees 8.64e6 cycles, and Kcl matches (1e7 / 8.64e6)^(1/6) ≈
        /// 1.025. Heat treatments 3 and 0 expect Kσ 1.2 and 1.5.
        /// </summary>
        [Theory]
        [InlineData(20000, 3, 1.0, 1.2)]
        [InlineData(100, 0, 1.025, 1.5)]
        public void Step3_SteelBelowBhn350IsAtFullLifeFrom10To7Cycles(double hours, int heatTreatment, double kcl, double kSigma)
        {
            Data.P_rpm1 = 1440;
            Pinion.Hrs = hours;
            Pinion.MaterialType1 = 4;
            Pinion.HeatTreatment1 = heatTreatment;
            Pinion.Bhn = 300;
            Calculator.step3(0);
            Assert.Equal(kcl, Pinion.Kcl1, 3);
            Assert.Equal(kSigma, Pinion.K_sigma1);
        }

        /// <summary>
        /// Equal elasticities give Eeq 200000, and the smaller σc, 300, is the one kept. The
        /// diameter matches 2a / (i + 1), which is a / 2 at ratio 3. The velocity is ω × r with r
        /// in metres: at a = 150, 104.72 rad/s × 0.0375 m ≈ 3.93 m/s. SpeedReducer 1 gives 150 for
        /// spur and 145 for helical gears; 0 gives 75 for both.
        /// </summary>
        [Theory]
        [InlineData(0, 1, 150)]
        [InlineData(0, 0, 75)]
        [InlineData(1, 1, 145)]
        [InlineData(1, 0, 75)]
        public void Step4_CentreDistanceIsRoundedUpToAMultipleOf5(int gearType, int external, int centreDistance)
        {
            Data.Gear_type = gearType;
            Data.SpeedReducer = external;
            Data.P_angle1 = Math.PI * 20 / 180;
            Data.H_angle1 = Math.PI * 15 / 180;
            Data.Ratio = 3;
            Data.Zi = 0.4;
            Data.Design_torque = 50000;
            Data.P_rpm1 = 1000;
            Pinion.Elasticity = Gear.Elasticity = 200000;
            Pinion.Sigmac = 300;
            Gear.Sigmac = 400;
            Calculator.step4();
            Assert.Equal(0.738, Data.Kalpha, 3);
            Assert.Equal(200000, Data.Eeq);
            Assert.Equal(300, Data.MinSigmaC);
            Assert.Equal(centreDistance, Data.CentreDistance);
            Assert.Equal(centreDistance / 2.0, Data.Pinion_diameter1);
            Assert.Equal(2 * Math.PI * 1000 / 60 * (centreDistance / 2.0 / 2000), Data.Pinion_velocity1, 10);
        }

        /// <summary>
        /// With every strength, form factor and width factor at 1 and no helix angle, the expected
        /// module is the cube root of 2 × torque, and 1.15 times that for helical gears; each case
        /// sets the torque from the module it wants. Module_choice then holds the next value of
        /// each of three series, so 4.7 gives 5, 5.5 and 6.5.
        /// </summary>
        [Theory]
        [InlineData(0, 4.7, 5.0, 5.5, 6.5)]
        [InlineData(0, 0.9, 1.0, 1.125, 3.25)]
        [InlineData(1, 4.7 * 1.15, 6.0, 5.5, 6.5)]
        public void SetModule_OffersTheNextModuleOfEachSeries(int gearType, double module, double first, double second, double third)
        {
            Data.Gear_type = gearType;
            Data.H_angle1 = 0;
            Pinion.Sigmab = Gear.Sigmab = Pinion.Form_factor = Gear.Form_factor = 1;
            Data.Zi_m = Data.Teeth_num = 1;
            Data.Design_torque = Math.Pow(gearType == 1 ? module / 1.15 : module, 3) / 2;
            Calculator.setModule();
            Assert.Equal(module, Data.Module1, 10);
            Assert.Equal(new[] { first, second, third }, Data.Module_choice);
        }

        /// <summary>
        /// Teeth are 2a / (m(i + 1)) = 530 / 25 = 21.2, which rounds up to 22; helical gears
        /// multiply by cos 15°, so 20.48 rounds up to 21. An assumed 18 is fewer, so 0 is returned
        /// and Newzp takes the new count. An assumed 24 is not fewer, so 1 is returned and 24 is
        /// kept.
        /// </summary>
        [Theory]
        [InlineData(0, 18, 0, 22)]
        [InlineData(0, 24, 1, 24)]
        [InlineData(1, 18, 0, 21)]
        public void SetPinionTeeth_RoundsUpAndKeepsTheAssumedWhenNotFewer(int gearType, int assumed, int kept, double teeth)
        {
            Data.Gear_type = gearType;
            Data.H_angle1 = Math.PI * 15 / 180;
            Data.CentreDistance = 265;
            Data.Module1 = 5;
            Data.Ratio = 4;
            Data.Teeth_num = assumed;
            Assert.Equal(kept, Calculator.setPinionTeeth());
            Assert.Equal(teeth, Data.Newzp);
        }

        /// <summary>
        /// At BHN 400 only the crushing stress is computed: 2√2 for spur, and half of that for
        /// helical gears, since cos 60° = 0.5. At BHN 350 only the bending stress, 10, is computed,
        /// and the crushing stress stays 0.
        /// </summary>
        [Theory]
        [InlineData(0, 400, 2 * 1.4142135623730951, 0)]
        [InlineData(1, 400, 1.4142135623730951, 0)]
        [InlineData(0, 350, 0, 10)]
        public void CheckFailures_CrushingAboveBhn350ElseBending(int gearType, double bhn, double crushing, double bending)
        {
            Data.Gear_type = gearType;
            Data.H_angle1 = Math.PI / 3;
            Pinion.Bhn = bhn;
            Data.Kalpha = 1;
            Data.Ratio = 1;
            Data.CentreDistance = 2;
            Data.B = 2;
            Data.Eeq = 2;
            Data.Design_torque = 4;
            Data.P_angle1 = 0;
            Data.Module1 = Data.Zi_m = Data.Teeth_num = 1;
            Pinion.Form_factor = 0.8;
            Calculator.checkFailures();
            Assert.Equal(crushing, Data.Crushing_stress, 10);
            Assert.Equal(bending, Data.Bending_stress, 10);
        }
    }
}
