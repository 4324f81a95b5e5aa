using System.Linq;
using Xunit;

namespace Gears.Tests
{
    // One test a job of shared/JOBS.md, each driving the console device like a user from the start.
    public class JobTests
    {
        [Fact]
        public void Start_ShowsTheInputPageWithTheMenuAtHand()
        {
            var phone = new Phone();
            Assert.StartsWith("== Machine Designer ==", phone.Screen);
            Assert.Contains("Gear Type: [2] (*) Spur [3] ( ) Helical", phone.Screen);
            Assert.Contains("<CALCULATE!>", phone.Screen);
            Assert.StartsWith("== Menu ==", phone.Do("menu").Screen);
            Assert.Contains("[1] Input", phone.Screen);
            Assert.Contains("[14] Contact Us", phone.Screen);
        }

        [Fact]
        public void Menu_EachEntryOpensItsPage()
        {
            var pages = new[]
            {
                (2, "First of all we need to find the Pinion Torque."), (3, "Select Material of Pinion"),
                (4, "Failure in crushing and bending for pinion:"), (5, "Select Material of Gear"),
                (6, "Failure in crushing and bending for gear:"), (7, "Centre Distance Calculations"),
                (8, "Verification of Kd*Kc"), (9, "New Values"), (10, "Form Factor Calculations"), (11, "Step 12"),
                (12, "Result"), (13, "== About Us =="), (14, "== Contact Us =="), (1, "Choose any two of the following:"),
            };
            var phone = new Phone();
            foreach (var (entry, shown) in pages)
            {
                phone.Do("menu", "tap " + entry);
                if (phone.Screen.StartsWith("[alert]"))
                    phone.Do("no");
                Assert.Contains(shown, phone.Screen);
                Assert.DoesNotContain("== Menu ==", phone.Screen);
            }
        }

        [Fact]
        public void Input_TwoOfTheSpeedsAndRatioGiveTheMissingOne()
        {
            var phone = new Phone();
            Assert.DoesNotContain("Helix Angle", phone.Screen);
            Assert.Contains("Helix Angle", phone.Do("pick radiogrp 1").Screen);
            Assert.DoesNotContain("Helix Angle", phone.Do("pick radiogrp 0").Screen);

            phone.Do(Phone.Input);
            Assert.Contains("[ ] Gear RPM (disabled)", phone.Screen);
            phone.Do("tap calculate");
            Assert.Contains("First of all we need to find the Pinion Torque.", phone.Screen);
            Assert.Contains("Gear RPM grpm=360", phone.Screen);
        }

        [Theory]
        [InlineData("op1", "prpm 1440", "op2", "grpm 360", "grr=4 ")]
        [InlineData("op2", "grpm 360", "op3", "grr 4", "Pinion RPM prpm=1440")]
        public void Input_GivenOtherPairs(string first, string firstValue, string second, string secondValue, string shown)
        {
            var phone = new Phone("type power 10", "tap " + first, "tap " + second, "type " + firstValue, "type " + secondValue, "tap next_icon");
            Assert.Contains(shown, phone.Screen);
            Assert.Contains("p_torque=66314.56", phone.Screen);
        }

        [Theory]
        [InlineData(0, "10000", "p_torque=66314.56")]
        [InlineData(2, "0.01", "p_torque=66314.56")]
        [InlineData(3, "10", "p_torque=49450.767")]
        public void Input_PowerIsTakenInItsUnit(int unit, string power, string torque)
        {
            var phone = new Phone(Phone.Input.Skip(1).Concat(new[] { "type power " + power, "pick PowerUnit " + unit, "tap calculate" }).ToArray());
            Assert.Contains(torque, phone.Screen);
        }

        [Fact]
        public void Torque_DesignTorqueFollowsKdKcAndHigherStartingTorque()
        {
            var phone = new Phone(Phone.ToStep2);
            Assert.Contains("Pinion Torque: p_torque=66314.56", phone.Screen);
            Assert.Contains("Design Torque: d_torque=92840.384 N.mm", phone.Screen);
            Assert.Contains("d_torque=102124.422", phone.Do("type hstorque 10").Screen);
            Assert.Contains("d_torque=36473.008", phone.Do("type entry .5").Screen);
            Assert.DoesNotContain("d_torque", phone.Do("type entry").Screen);
            phone.Do("type entry 1.4").Press("PROCEED");
            Assert.Contains("Select Material of Pinion", phone.Screen);
        }

        [Fact]
        public void PinionMaterial_GivesItsStrengthsAndBhn()
        {
            var phone = Phone.At("Step 4.1");
            Assert.Contains("BHN: [9] bhn=190", phone.Screen);
            Assert.DoesNotContain("Type of Steel", phone.Screen);
            phone.Do("pick MaterialType 5");
            Assert.Contains("Type of Steel:", phone.Screen);
            Assert.Contains("Yield Tensile Strength: [6] yts=360", phone.Screen);
            Assert.Contains("bhn=400", phone.Screen);
            phone.Do("type hrs 20000", "tap proceed");
            Assert.Contains("Failure in crushing and bending for pinion:", phone.Screen);
            Assert.Contains("bhn=400", phone.Screen);
        }

        [Fact]
        public void PinionStresses_HrcSliderAndSafetyFactorGiveSigmaCAndSigmaB()
        {
            var phone = Phone.At("Step 4.1").Do("pick MaterialType 5", "pick HeatTrtmnt 1", "type hrs 20000", "tap proceed");
            Assert.Contains("slider=40 (40..55) [4] sliderval=40", phone.Screen);
            Assert.Contains("CR: cr=26.5", phone.Screen);
            Assert.Contains("Kbl: kbl=0.7", phone.Screen);
            Assert.Contains("Kcl: kcl=0.585", phone.Screen);
            Assert.Contains("ksigma: ksigma=1.5", phone.Screen);
            Assert.Contains("sigmac=775.125", phone.Do("slide slider 50").Screen);
            Assert.Contains("sigmab=97.02", phone.Do("type sftyfctr 2").Screen);
            Assert.Contains("Gear Material", phone.Do("tap proceed").Screen);
        }

        [Fact]
        public void GearMaterial_TakesThePinionsHoursAndGivesItsStrengths()
        {
            var phone = Phone.At("Step 4.3");
            Assert.Contains("Select Material of Gear", phone.Screen);
            Assert.Contains("hrs=20000", phone.Screen);
            phone.Do("pick MaterialType 4");
            Assert.Contains("yts=330", phone.Screen);
            Assert.Contains("bhn=375", phone.Screen);
            phone.Do("tap proceed");
            Assert.Contains("Failure in crushing and bending for gear:", phone.Screen);
            Assert.Contains("CB: cb=2.5", phone.Screen);
        }

        [Fact]
        public void GearStresses_SafetyFactorGivesSigmaB()
        {
            var phone = Phone.At("Step 4.4");
            Assert.Contains("sigmac=161.013", phone.Screen);
            Assert.Contains("sigmab=29.617", phone.Do("type sftyfctr 2").Screen);
            Assert.Contains("Centre Distance Calculations", phone.Do("tap proceed").Screen);
        }

        [Fact]
        public void CentreDistance_FollowsZiAndTheKindOfGears()
        {
            var phone = Phone.At("Steps 5, 6, 7");
            Assert.Contains("KALPHA=0.74", phone.Screen);
            Assert.Contains("EEQ=100000", phone.Screen);
            Assert.Contains("minsigmac0=161.013", phone.Screen);
            Assert.Contains("DesignTorque=92840.384", phone.Screen);
            Assert.Contains("cntrdist=265", phone.Screen);
            Assert.Contains("pd=106", phone.Screen);
            Assert.Contains("pv=7.992", phone.Screen);
            Assert.Contains("cntrdist=230", phone.Do("type zi 0.5").Screen);
            Assert.Contains("cntrdist=140", phone.Do("pick SpeedReducerType 0").Screen);
            Assert.Contains("Verification of Kd*Kc", phone.Do("tap proceed").Screen);
        }

        [Fact]
        public void KdKc_QualityPositionAndLoadGiveKdThetaPhiAndKc()
        {
            var phone = Phone.At("Step 8.1");
            Assert.Contains("Kd: kd=1.2", phone.Screen);
            Assert.Contains("Theta ( θ ):  thita=1.1", phone.Screen);
            Assert.Contains("KC: kc=1", phone.Screen);
            phone.Do("type zi 0.5");
            Assert.Contains("b (zi * a): b=132.5", phone.Screen);
            Assert.Contains("Ratio (b / Pinion Diameter): r=1.25", phone.Screen);
            Assert.Contains("kc=1.04", phone.Do("pick phi 1").Screen);
            phone.Do("pick radiogrp 1");
            Assert.Contains("Tooth Form:", phone.Screen);
            Assert.Contains("thita=1.4", phone.Screen);
            Assert.Contains("kc=1.16", phone.Screen);
            phone.Do("pick radiogrp 0");
            Assert.Contains("thita=1.2", phone.Screen);
            Assert.Contains("kc=1.08", phone.Screen);

            phone.Do("slide slider 9");
            Assert.Contains("Combination of Spur gear's quality and peripheral velocity is not Possible", phone.Screen);
            Assert.Contains("Enter kd manually to continue:", phone.Do("type kd_manual abc", "tap proceed").Screen);
            Assert.Contains("New Values", phone.Do("type kd_manual 1.3", "tap proceed").Screen);
        }

        [Fact]
        public void KdKcIteration_ContinuesWithTheUsersZiWhileKdKcIsLarger()
        {
            var phone = Phone.At("Step 8.1").Do("slide slider 8", "tap proceed");
            Assert.Contains("kdkc=1.55", phone.Screen);
            Assert.Contains("Iteration Count: itr_count=0", phone.Screen);
            Assert.Contains("zi should be upto 0.6", phone.Screen);
            Assert.DoesNotContain("<PROCEED>", phone.Screen);
            phone.Do("type zi 0.5", "tap continue_loop");
            Assert.Contains("New values obtained in: itr_count=1", phone.Screen);
            Assert.Contains("cd=240", phone.Screen);
            Assert.Contains("gear_thickness=120", phone.Screen);
            Assert.Contains("Form Factor Calculations", phone.Do("tap proceed").Screen);
        }

        [Fact]
        public void KdKcIteration_AnInvalidZiRaisesTheAlert()
        {
            var phone = Phone.At("Step 8.1").Do("slide slider 8", "tap proceed", "type zi abc", "tap continue_loop");
            Assert.StartsWith("[alert] Exception: Invalid value of zi.", phone.Screen);
            Assert.Contains("New values obtained in:", phone.Do("ok").Screen);
        }

        [Fact]
        public void FormFactor_ZpFormAndZimGiveTheModule()
        {
            var phone = Phone.At("Steps 9, 10, 11");
            Assert.Contains("form_factor1=0.325", phone.Screen);
            Assert.Contains("form_factor2=0.444", phone.Screen);
            Assert.Contains("SIGMA_BY=9.615", phone.Screen);
            Assert.Contains("Modules availble: 5, 5.5, 6.5", phone.Screen);
            Assert.Contains("module_choice=5", phone.Screen);
            Assert.Contains("zp_calculated=22", phone.Screen);
            Assert.Contains("Assumed number of teeth is less than the calculated number of teeth.", phone.Screen);
            Assert.Contains("greater than", phone.Do("type teeth_num 25").Screen);
            Assert.Contains("form_factor1=0.384", phone.Do("type teeth_num 18", "pick formtype_radio 1").Screen);
            phone.Do("type ZI_M 12");
            Assert.Contains("SIGMA_BY=11.372", phone.Screen);
            Assert.Contains("zp_calculated=25", phone.Screen);
            Assert.Contains("Step 12", phone.Do("tap proceed").Screen);
        }

        [Theory]
        [InlineData("15", 0)]
        [InlineData("0.2618", 1)]
        public void FormFactor_HelicalShowsVirtualTeeth(string helixAngle, int angleUnit)
        {
            var helical = new[] { "pick radiogrp 1", "type helix_angle " + helixAngle, "pick AngleUnith " + angleUnit };
            var phone = new Phone(helical.Concat(Phone.ToStep2).ToArray()).Press("PROCEED");
            phone.Do("type hrs 20000", "tap proceed", "type sftyfctr 2", "tap proceed", "tap proceed", "type sftyfctr 2", "tap proceed");
            Assert.Contains("Recommended Value falls between 0.2 to 0.6 for helical gears", phone.Screen);
            phone.Do("tap proceed", "tap proceed", "tap proceed");
            Assert.Contains("Virtual teeth on Helical Gear: virtual_teeth=20", phone.Screen);
            Assert.Contains("form_factor1=0.341", phone.Screen);
        }

        [Fact]
        public void TeethIteration_ChecksBendingAndOffersToChangeZp()
        {
            var phone = Phone.At("Step 12");
            Assert.Contains("It is safe in Bending Test", phone.Screen);
            Assert.Contains("zi_m: [2] zi_m=10", phone.Screen);
            Assert.Contains("Assumed value of Number of teeth on pinion is less than New value", phone.Screen);
            phone.Do("tap continue_loop");
            Assert.StartsWith("[alert] Change zp: Would you like to change the value of zp?", phone.Screen);
            phone.Do("yes");
            Assert.Contains("Final Result obtained in:  iterations=1", phone.Screen);
            Assert.Contains("teeth_num=24", phone.Screen);
            phone.Do("type teeth_enter 20", "tap proceed");
            Assert.Contains("P_TEETH=20", phone.Screen);
        }

        [Fact]
        public void TeethIteration_AHardPinionIsCheckedForCrushingAtOnce()
        {
            var phone = new Phone(Phone.ToStep2).Press("PROCEED").Do("pick MaterialType 5", "type hrs 20000", "tap proceed",
                "type sftyfctr 2", "tap proceed", "pick MaterialType 5", "tap proceed", "type sftyfctr 2", "tap proceed",
                "tap proceed", "tap proceed", "tap proceed", "tap proceed", "tap proceed", "no");
            Assert.Contains("Results obtained in: iterations=0", phone.Screen);
            Assert.Contains("Crushing Stress:  crushing_stress=554.227", phone.Screen);
            Assert.Contains("It is safe in crushing Test", phone.Screen);
            Assert.DoesNotContain("Bending", phone.Screen);
            Assert.Contains("Crushing Stress:  crushing_stress=554.227", phone.Do("tap proceed").Screen);
        }

        [Fact]
        public void Result_ShowsTeethThicknessAndDiameters()
        {
            var phone = Phone.At("Result");
            Assert.Contains("bending_stress=27.149", phone.Screen);
            Assert.Contains("P_TEETH=24", phone.Screen);
            Assert.Contains("gear_thickness=90.1", phone.Screen);
            Assert.Contains("teeth_num_gear=96", phone.Screen);
            Assert.Contains("diameter_pinion=108.898", phone.Screen);
            Assert.Contains("diameter_gear=435.592", phone.Screen);
        }

        [Fact]
        public void AboutUs_TappingAProfileLinkOpensIt()
        {
            var phone = new Phone("menu", "tap 13");
            Assert.Contains("open: https://www.linkedin.com/in/alex-rowan-example/", phone.Do("tap 2").Screen);
            Assert.Contains("open: https://www.linkedin.com/in/sam-carter-example/", phone.Do("tap 4").Screen);
        }

        [Fact]
        public void ContactUs_TappingTheAddressOpensMailto()
        {
            var phone = new Phone("menu", "tap 14");
            Assert.Contains("This app is under Beta Testing", phone.Screen);
            Assert.Contains("open: mailto:feedback@mail.example", phone.Do("tap 1").Screen);
        }
    }
}
