/*
 * End-to-end tests that drive the app through Phone with the same one-line commands a user types.
 * In them, tap, type, pick and slide address elements by their number on the screen or by their
 * x:Name, while menu and yes, no or ok work the menu and alerts. Each test starts from a new Phone
 * and checks the text of the last screen, where values appear as name=value after their labels.
 * Several tests leave a page through the menu and come back, so what was entered must outlive the
 * page that NavigateFromMenu rebuilt. Phone.At and the command lists Phone.Input and Phone.ToStep2
 * bring a test to a later step.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Gears.Models;
using Gears.Models.Gear_form_data;
using Xunit;

namespace Gears.Tests
{
    // One test for each thing the app offers a user, each driving the console device like a user from the start.
    public class JobTests
    {
        [Fact]
        public void Start_ShowsTheInputPageWithTheMenuAtHand()
        {
            // Gear type is a radio group whose buttons carry screen numbers, with spur selected at
            // start. The menu numbers its entries from Input to Contact Us, one for each case in
            // NavigateFromMenu.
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
            // Pairs of menu entry number and a text its page shows, ending on Input so that a page
            // is also reopened.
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
                // A page that opens with an alert is answered no first, since the console device
                // shows only the alert while one is open.
                if (phone.Screen.StartsWith("[alert]"))
                    phone.Do("no");
                Assert.Contains(shown, phone.Screen);
                // Choosing an entry also closes the menu, as NavigateFromMenu clears IsPresented.
                Assert.DoesNotContain("== Menu ==", phone.Screen);
            }
        }

        [Fact]
        public void Input_TwoOfTheSpeedsAndRatioGiveTheMissingOne()
        {
            var phone = new Phone();
            Assert.DoesNotContain("Helix Angle", phone.Screen);
            // Index 1 of radiogrp, the gear type, adds the helix angle field, and index 0 removes
            // it again.
            Assert.Contains("Helix Angle", phone.Do("pick radiogrp 1").Screen);
            Assert.DoesNotContain("Helix Angle", phone.Do("pick radiogrp 0").Screen);

            phone.Do(Phone.Input);
            // Once two of the three speed options are ticked, the unticked one is shown disabled,
            // and a disabled check box ignores taps.
            Assert.Contains("[ ] Gear RPM (disabled)", phone.Screen);
            phone.Do("tap calculate");
            Assert.Contains("First of all we need to find the Pinion Torque.", phone.Screen);
            Assert.Contains("Gear RPM grpm=360", phone.Screen);
        }

        /// <summary>
        /// Each row ticks two options, fills them and goes on, and the third value is worked out:
        /// 1440 / 360 = 4, 360 × 4 = 1440 or 1440 / 4 = 360. Torque is the same in every row, 10 kW
        /// at 1440 rpm: 10000 × 60 / (2π × 1440) ≈ 66.31456 N·m = 66314.56 N·mm. The space after
        /// grr=4 keeps a longer number such as 4.5 from matching.
        /// </summary>
        [Theory]
        [InlineData("op1", "prpm 1440", "op2", "grpm 360", "grr=4 ", new[] { double.NaN, double.NaN, 4 })]
        [InlineData("op2", "grpm 360", "op3", "grr 4", "Pinion RPM prpm=1440", new[] { 1440, double.NaN, double.NaN })]
        [InlineData("op1", "prpm 1440", "op3", "grr 4", "Gear RPM grpm=360", new[] { double.NaN, 360, double.NaN })]
        public void Input_GivenOtherPairs(string first, string firstValue, string second, string secondValue, string shown, double[] saved)
        {
            var phone = new Phone("type power 10", "tap " + first, "tap " + second, "type " + firstValue, "type " + secondValue, "tap next_icon");
            Assert.Contains(shown, phone.Screen);
            Assert.Contains("p_torque=66314.56", phone.Screen);
            // Page2 is expected to hold only the value worked out, with NaN for the two given. The
            // arrays are compared element by element with double.Equals, under which NaN equals
            // NaN.
            Assert.Equal(saved, new[] { Page2.P_rpm1, Page2.G_rpm1, Page2.Ratio });
        }

        /// <summary>
        /// Commands are joined with | so that a row fits in one attribute. The first rows lack the
        /// power, or the helix angle once helical is picked. The next rows give a ratio that does
        /// not parse, or none at all, and the last row ticks only one option.
        /// </summary>
        [Theory]
        [InlineData("tap op1|tap op3|type prpm 1440|type grr 4", "Invalid value of power or helix angle.")]
        [InlineData("pick radiogrp 1|type power 10|tap op1|tap op3|type prpm 1440|type grr 4", "Invalid value of power or helix angle.")]
        [InlineData("type power 10|tap op1|tap op3|type prpm 1440|type grr abc", "Invalid value of rpm or ratio.")]
        [InlineData("type power 10|tap op1|tap op3|type prpm 1440", "Invalid value of rpm or ratio.")]
        [InlineData("type power 10|tap op1|type prpm 1440", "Choose two of Pinion RPM, Gear RPM and Gear Ratio.")]
        public void Input_AMissingOrInvalidValueIsAnsweredByAnAlert(string commands, string alert)
        {
            var phone = new Phone(commands.Split('|')).Do("tap calculate");
            // Each mistake is answered by an alert titled Exception, and ok returns to the input
            // page.
            Assert.StartsWith("[alert] Exception: " + alert, phone.Screen);
            Assert.Contains("Choose any two of the following:", phone.Do("ok").Screen);
        }

        [Fact]
        public void Input_ReopenedKeepsWhatWasGiven()
        {
            // Sets helical with a 15° helix, 10 hp and pressure angle index 0 (14.5º), then
            // detours to About Us and back through entry 1, so a rebuilt input page must show the
            // saved choices.
            var phone = new Phone("pick radiogrp 1", "type helix_angle 15", "pick radiogrp2 0", "type power 10", "pick PowerUnit 3",
                "tap op1", "tap op3", "type prpm 1440", "type grr 4", "tap calculate", "menu", "tap 13", "menu", "tap 1");
            Assert.Contains("(*) Helical", phone.Screen);
            Assert.Contains("power=10", phone.Screen);
            Assert.Contains("PowerUnit=Hourse Power (hp)", phone.Screen);
            Assert.Contains("(*) 14.5º", phone.Screen);
            Assert.Contains("helix_angle=15", phone.Screen);
            // 10 hp is about 7457 W, so at 1440 rpm the torque is 7457 × 60 / (2π × 1440) ≈
            // 49450.77 N·mm.
            Assert.Contains("p_torque=49450.767", phone.Do("tap op1", "tap op3", "tap calculate").Screen);
        }

        /// <summary>
        /// Skip(1) leaves out the first command of Phone.Input, and the power is typed afterwards
        /// with its unit. In units 0 and 2, the values 10000 and 0.01 give the same torque as 10
        /// kW, and unit 3 is horsepower.
        /// </summary>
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
            // Design torque is pinion torque × kd·kc, and 66314.56 × 1.4 = 92840.384 at the start.
            Assert.Contains("Design Torque: d_torque=92840.384 N.mm", phone.Screen);
            // A higher starting torque of 10 adds 10 %: 92840.384 × 1.1 ≈ 102124.42. Kd·kc 0.5
            // then gives 66314.56 × 1.1 × 0.5 = 36473.008.
            Assert.Contains("d_torque=102124.422", phone.Do("type hstorque 10").Screen);
            Assert.Contains("d_torque=36473.008", phone.Do("type entry .5").Screen);
            // An empty kd·kc hides the design torque rather than showing 0.
            Assert.DoesNotContain("d_torque", phone.Do("type entry").Screen);
            phone.Do("type entry 1.4").Press("PROCEED");
            Assert.Contains("Select Material of Pinion", phone.Screen);
        }

        [Fact]
        public void Torque_AnInvalidKdKcHidesTheDesignTorqueAndIsAnsweredOnProceed()
        {
            var phone = new Phone(Phone.ToStep2).Do("type entry 1.2.3");
            // No error: line appears, though Execute prints one for any exception that reaches it,
            // so the page copes with 1.2.3 itself and reports it only on PROCEED.
            Assert.DoesNotContain("error:", phone.Screen);
            Assert.DoesNotContain("d_torque", phone.Screen);
            Assert.StartsWith("[alert] Exception: Invalid value of higher starting torque or kd*kc.", phone.Press("PROCEED").Screen);
            Assert.Contains("First of all we need to find the Pinion Torque.", phone.Do("ok").Screen);
        }

        [Fact]
        public void Torque_ReopenedKeepsKdKc()
        {
            var phone = new Phone(Phone.ToStep2).Do("type entry 1.6").Press("PROCEED").Do("menu", "tap 13", "menu", "tap 2");
            Assert.Contains("entry=1.6", phone.Screen);
            // Kd·kc 1.6 survives the rebuilt page: 66314.56 × 1.6 ≈ 106103.3.
            Assert.Contains("d_torque=106103.295", phone.Screen);
        }

        [Fact]
        public void PinionMaterial_GivesItsStrengthsAndBhn()
        {
            var phone = Phone.At("Step 4.1");
            Assert.Contains("BHN: [9] bhn=190", phone.Screen);
            Assert.DoesNotContain("Type of Steel", phone.Screen);
            // Material index 5, shown as C45 elsewhere, replaces the default BHN 190 with 400 and
            // adds the steel type picker; the 400 must carry on to the stresses page.
            phone.Do("pick MaterialType 5");
            Assert.Contains("Type of Steel:", phone.Screen);
            Assert.Contains("Yield Tensile Strength: [6] yts=360", phone.Screen);
            Assert.Contains("bhn=400", phone.Screen);
            phone.Do("type hrs 20000", "tap proceed");
            Assert.Contains("Failure in crushing and bending for pinion:", phone.Screen);
            Assert.Contains("bhn=400", phone.Screen);
        }

        [Fact]
        public void PinionMaterial_MissingHoursAreAnsweredAndReopenedKeepsItsChoices()
        {
            // Proceeding without hours is answered by an alert. After ok, the picks, an overridden
            // yield strength of 999 and the hours must all reappear on the rebuilt page.
            var phone = Phone.At("Step 4.1").Do("pick MaterialType 5", "pick HeatTrtmnt 1", "tap proceed");
            Assert.StartsWith("[alert] Exception: Invalid value of hours or a material property.", phone.Screen);
            phone.Do("ok", "type hrs 20000", "type yts 999", "tap proceed", "menu", "tap 13", "menu", "tap 3");
            Assert.Contains("MaterialType=C45", phone.Screen);
            Assert.Contains("HeatTrtmnt=Hardened", phone.Screen);
            Assert.Contains("yts=999", phone.Screen);
            Assert.Contains("hrs=20000", phone.Screen);
        }

        [Fact]
        public void PinionStresses_HrcSliderAndSafetyFactorGiveSigmaCAndSigmaB()
        {
            var phone = Phone.At("Step 4.1").Do("pick MaterialType 5", "pick HeatTrtmnt 1", "type hrs 20000", "tap proceed");
            // Hardened C45 gives an HRC slider over 40..55 that starts at 40, and the sliderval
            // entry mirrors its value.
            Assert.Contains("slider=40 (40..55) [4] sliderval=40", phone.Screen);
            Assert.Contains("CR: cr=26.5", phone.Screen);
            Assert.Contains("Kbl: kbl=0.7", phone.Screen);
            Assert.Contains("Kcl: kcl=0.585", phone.Screen);
            Assert.Contains("ksigma: ksigma=1.5", phone.Screen);
            // At HRC 50, σc = 26.5 × 50 × 0.585 = 775.125, and safety factor 2 gives σb 97.02, the
            // figures of the calculator test for an HRC gear.
            Assert.Contains("sigmac=775.125", phone.Do("slide slider 50").Screen);
            Assert.Contains("sigmab=97.02", phone.Do("type sftyfctr 2").Screen);
            Assert.Contains("Gear Material", phone.Do("tap proceed").Screen);
        }

        /// <summary>
        /// Hardened steel allows HRC 40..55, and steel type 3 with treatment 3 allows 55..63. The
        /// slider must return to the HRC last set, which Pinion.Hrc holds.
        /// </summary>
        [Theory]
        [InlineData("pick HeatTrtmnt 1", 50, "slider=50 (40..55)")]
        [InlineData("pick SteelType 3|pick HeatTrtmnt 3", 60, "slider=60 (55..63)")]
        public void PinionStresses_AskForTheSafetyFactorAndReopenedKeepTheHrc(string treatment, int hrc, string shown)
        {
            var phone = Phone.At("Step 4.1").Do("pick MaterialType 5").Do(treatment.Split('|'))
                .Do("type hrs 20000", "tap proceed", "slide slider " + hrc, "tap proceed");
            // Proceeding without a safety factor raises this alert even after the HRC is set.
            Assert.StartsWith("[alert] Exception: Invalid value of the safety factor.", phone.Screen);
            phone.Do("ok", "menu", "tap 13", "menu", "tap 4");
            Assert.Contains(shown, phone.Screen);
            Assert.Equal(hrc, Pinion.Hrc);
        }

        [Fact]
        public void GearMaterial_TakesThePinionsHoursAndGivesItsStrengths()
        {
            // The gear page starts with the pinion's 20000 hours.
            var phone = Phone.At("Step 4.3");
            Assert.Contains("Select Material of Gear", phone.Screen);
            Assert.Contains("hrs=20000", phone.Screen);
            // Material 4, shown as C40, has yts 330 and BHN 375, and the gear stresses page shows
            // Cb 2.5 for it.
            phone.Do("pick MaterialType 4");
            Assert.Contains("yts=330", phone.Screen);
            Assert.Contains("bhn=375", phone.Screen);
            phone.Do("tap proceed");
            Assert.Contains("Failure in crushing and bending for gear:", phone.Screen);
            Assert.Contains("CB: cb=2.5", phone.Screen);
        }

        [Fact]
        public void GearMaterial_AnInvalidValueIsAnsweredAndReopenedKeepsItsChoices()
        {
            var phone = Phone.At("Step 4.3").Do("pick MaterialType 4", "type yts abc", "tap proceed");
            Assert.StartsWith("[alert] Exception: Invalid value of a material property.", phone.Screen);
            phone.Do("ok", "type yts 333", "tap proceed", "menu", "tap 13", "menu", "tap 5");
            Assert.Contains("MaterialType=C40", phone.Screen);
            Assert.Contains("yts=333", phone.Screen);
            Assert.Contains("hrs=20000", phone.Screen);
            // After the pinion's hours change to 30000 and the steps are passed again, the gear
            // page shows the new hours.
            Assert.Contains("hrs=30000", phone.Do("menu", "tap 3", "type hrs 30000", "tap proceed", "tap proceed").Screen);
        }

        [Fact]
        public void GearStresses_SafetyFactorGivesSigmaB()
        {
            var phone = Phone.At("Step 4.4");
            // Gear life at 360 rpm for 20000 h is 360 × 60 × 20000 = 432000000 cycles.
            Assert.Contains("life_cycle=432000000", phone.Screen);
            Assert.Contains("sigmac=202.863", phone.Screen);
            Assert.Contains("sigmab=34.549", phone.Do("type sftyfctr 2").Screen);
            Assert.Contains("Centre Distance Calculations", phone.Do("tap proceed").Screen);
        }

        [Fact]
        public void GearStresses_KeepTheGearsOwnValues()
        {
            var phone = Phone.At("Step 4.3").Do("pick MaterialType 6", "tap proceed", "type sftyfctr 3");
            // Each value on the screen must equal its Page6 field in full. The pattern starts with
            // a space and ends at whitespace, and Regex.Escape keeps the decimal point literal.
            foreach (var (name, value) in new[] { ("bhn", Page6.Bhn1), ("cb", Page6.Cb), ("life_cycle", Page6.Life_cycle), ("kbl", Page6.Kbl),
                ("kcl", Page6.Kcl), ("ksigma", Page6.Ksigma), ("sigmab", Page6.Sigmab), ("sigmac", Page6.Sigmac) })
                Assert.Matches(" " + name + "=" + Regex.Escape(value.ToString()) + @"\s", phone.Screen);
        }

        [Fact]
        public void GearStresses_AskForTheSafetyFactorAndReopenedKeepTheHrcApartFromThePinions()
        {
            // The pinion gets HRC 50 from its slider, and the gear, also hardened C45, gets 45
            // through its sliderval entry. Reopening each page must show its own value.
            var phone = Phone.At("Step 4.1").Do("pick MaterialType 5", "pick HeatTrtmnt 1", "type hrs 20000", "tap proceed",
                "slide slider 50", "type sftyfctr 2", "tap proceed", "pick MaterialType 5", "pick HeatTrtmnt 1", "tap proceed", "type sliderval 45");
            // Typing in sliderval recomputes σc at once, and it matches what Page6 holds.
            Assert.Contains("sigmac=" + Page6.Sigmac, phone.Screen);
            Assert.StartsWith("[alert] Exception: Invalid value of the safety factor.", phone.Do("tap proceed").Screen);
            phone.Do("ok", "menu", "tap 13", "menu", "tap 6");
            Assert.Contains("slider=45 (40..55)", phone.Screen);
            Assert.Contains("slider=50 (40..55)", phone.Do("menu", "tap 4").Screen);
        }

        [Fact]
        public void CentreDistance_FollowsZiAndTheKindOfGears()
        {
            // A centre distance of 265 gives a pinion diameter of 2 × 265 / (4 + 1) = 106. At 1440
            // rpm the velocity is 2π × 1440 / 60 × 0.053 m ≈ 7.992 m/s. minsigmac0 is the pinion's
            // σc from the calculator test, 161.013.
            var phone = Phone.At("Steps 5, 6, 7");
            Assert.Contains("KALPHA=0.74", phone.Screen);
            Assert.Contains("EEQ=100000", phone.Screen);
            Assert.Contains("minsigmac0=161.013", phone.Screen);
            Assert.Contains("DesignTorque=92840.384", phone.Screen);
            Assert.Contains("cntrdist=265", phone.Screen);
            Assert.Contains("pd=106", phone.Screen);
            Assert.Contains("pv=7.992", phone.Screen);
            // Zi 0.5 shrinks the distance to 230, and internal gears (index 0) shrink it further
            // to 140.
            Assert.Contains("cntrdist=230", phone.Do("type zi 0.5").Screen);
            Assert.Contains("cntrdist=140", phone.Do("pick SpeedReducerType 0").Screen);
            Assert.Contains("Verification of Kd*Kc", phone.Do("tap proceed").Screen);
        }

        [Fact]
        public void CentreDistance_ReopenedKeepsZiAndTheKindOfGears()
        {
            var phone = Phone.At("Steps 5, 6, 7").Do("type zi 0.5", "pick SpeedReducerType 0", "menu", "tap 13", "menu", "tap 7");
            Assert.Contains("zi=0.5", phone.Screen);
            Assert.Contains("(*) Internal Gears", phone.Screen);
            Assert.Contains("cntrdist=140", phone.Screen);
        }

        [Fact]
        public void KdKc_QualityPositionAndLoadGiveKdThetaPhiAndKc()
        {
            var phone = Phone.At("Step 8.1");
            Assert.Contains("Kd: kd=1.2", phone.Screen);
            Assert.Contains("Theta ( θ ):  thita=1.1", phone.Screen);
            Assert.Contains("KC: kc=1", phone.Screen);
            phone.Do("type zi 0.5");
            // b = zi × a = 0.5 × 265 = 132.5 and b / d = 132.5 / 106 = 1.25.
            Assert.Contains("b (zi * a): b=132.5", phone.Screen);
            Assert.Contains("Ratio (b / Pinion Diameter): r=1.25", phone.Screen);
            // Kc follows θ(1 − φ) + φ: load index 1 gives 1.04 at θ 1.1 and 1.16 at θ 1.4, both
            // fitting φ = 0.6 as in the calculator test, and θ 1.2 gives 1.08.
            Assert.Contains("kc=1.04", phone.Do("pick phi 1").Screen);
            phone.Do("pick radiogrp 1");
            Assert.Contains("Tooth Form:", phone.Screen);
            Assert.Contains("thita=1.4", phone.Screen);
            Assert.Contains("kc=1.16", phone.Screen);
            phone.Do("pick radiogrp 0");
            Assert.Contains("thita=1.2", phone.Screen);
            Assert.Contains("kc=1.08", phone.Screen);

            // Quality 9 at about 8 m/s has no Kd, as in the calculator row for 9 at 7.99 m/s, so a
            // manual Kd is asked. The value abc keeps the prompt, and 1.3 lets the step go on.
            phone.Do("slide slider 9");
            Assert.Contains("Combination of Spur gear's quality and peripheral velocity is not Possible", phone.Screen);
            Assert.Contains("Enter kd manually to continue:", phone.Do("type kd_manual abc", "tap proceed").Screen);
            Assert.Contains("New Values", phone.Do("type kd_manual 1.3", "tap proceed").Screen);
        }

        [Fact]
        public void KdKc_ReopenedKeepsQualityPositionToothFormAndLoad()
        {
            var phone = Phone.At("Step 8.1").Do("slide slider 7", "pick radiogrp 1", "pick toothform 2", "pick phi 2");
            Assert.Contains("kc=1.225", phone.Screen);
            phone.Do("menu", "tap 13", "menu", "tap 8");
            // The Kd of 1.45 matches the calculator row for spur quality 7 on the softer material.
            Assert.Contains("slider=7 (6..9)", phone.Screen);
            Assert.Contains("kd=1.45", phone.Screen);
            Assert.Contains("(*) Assymetrical", phone.Screen);
            Assert.Contains("toothform=Straight", phone.Screen);
            Assert.Contains("phi=High Variations", phone.Screen);
            Assert.Contains("kc=1.225", phone.Screen);
        }

        [Fact]
        public void KdKc_HelicalKeepsTheGearsHardness()
        {
            var phone = new Phone(new[] { "pick radiogrp 1", "type helix_angle 15" }.Concat(Phone.ToStep2).ToArray()).Press("PROCEED")
                .Do("type hrs 20000", "tap proceed", "type sftyfctr 2", "tap proceed", "pick MaterialType 4", "tap proceed", "type sftyfctr 2",
                    "tap proceed", "tap proceed");
            // With helical gears and gear material 4, the Kd·Kc page shows the gear's BHN of 375
            // rather than the pinion's.
            Assert.Contains("BHN:  val=375", phone.Screen);
            Assert.Equal(375, Page8.Bhn);
        }

        [Fact]
        public void KdKcIteration_ContinuesWithTheUsersZiWhileKdKcIsLarger()
        {
            var phone = Phone.At("Step 8.1").Do("slide slider 8", "tap proceed");
            // Quality 8 gives a Kd·Kc of 1.55, which is above the 1.4 assumed for the design
            // torque, so the page offers another pass instead of PROCEED until one is run.
            Assert.Contains("kdkc=1.55", phone.Screen);
            Assert.Contains("Iteration Count: itr_count=0", phone.Screen);
            Assert.Contains("zi should be upto 0.6", phone.Screen);
            Assert.DoesNotContain("<PROCEED>", phone.Screen);
            phone.Do("type zi 0.5", "tap continue_loop");
            Assert.Contains("New values obtained in: itr_count=1", phone.Screen);
            // With zi 0.5 the pass gives a centre distance of 240 and a face width of 0.5 × 240 =
            // 120.
            Assert.Contains("cd=240", phone.Screen);
            Assert.Contains("gear_thickness=120", phone.Screen);
            Assert.Contains("Form Factor Calculations", phone.Do("tap proceed").Screen);
        }

        [Fact]
        public void KdKcIteration_AnInvalidZiRaisesTheAlert()
        {
            var phone = Phone.At("Step 8.1").Do("slide slider 8", "tap proceed", "type zi abc", "tap continue_loop");
            Assert.StartsWith("[alert] Exception: Invalid value of zi.", phone.Screen);
            // After ok the page still holds the pass's results.
            Assert.Contains("New values obtained in:", phone.Do("ok").Screen);
        }

        [Fact]
        public void FormFactor_ZpFormAndZimGiveTheModule()
        {
            var phone = Phone.At("Steps 9, 10, 11");
            Assert.Contains("form_factor1=0.325", phone.Screen);
            Assert.Contains("form_factor2=0.444", phone.Screen);
            Assert.Contains("SIGMA_BY=9.615", phone.Screen);
            // The module offers 5, 5.5 and 6.5, as in the calculator case for 4.7.
            Assert.Contains("Modules availble: 5, 5.5, 6.5", phone.Screen);
            Assert.Contains("module_choice=5", phone.Screen);
            // Teeth come to 2 × 265 / (5 × (4 + 1)) = 21.2, which rounds up to 22; that is more
            // than the assumed teeth, hence the warning.
            Assert.Contains("zp_calculated=22", phone.Screen);
            Assert.Contains("Assumed number of teeth is less than the calculated number of teeth.", phone.Screen);
            Assert.Contains("greater than", phone.Do("type teeth_num 25").Screen);
            // Form type index 1 is the stub tooth, and with 18 teeth it gives a form factor of
            // 0.384.
            Assert.Contains("form_factor1=0.384", phone.Do("type teeth_num 18", "pick formtype_radio 1").Screen);
            phone.Do("type ZI_M 12");
            Assert.Contains("SIGMA_BY=11.372", phone.Screen);
            Assert.Contains("zp_calculated=25", phone.Screen);
            Assert.Contains("Step 12", phone.Do("tap proceed").Screen);
        }

        [Fact]
        public void FormFactor_ReopenedKeepsZpFormAndZim()
        {
            var phone = Phone.At("Steps 9, 10, 11").Do("type teeth_num 20", "pick formtype_radio 1", "type ZI_M 12", "menu", "tap 13", "menu", "tap 10");
            Assert.Contains("teeth_num=20", phone.Screen);
            Assert.Contains("(*) 20 Degree Involute Stub Teeth", phone.Screen);
            Assert.Contains("form_factor1=0.401", phone.Screen);
            Assert.Contains("ZI_M=12", phone.Screen);
        }

        [Theory]
        [InlineData("15", 0)]
        [InlineData("0.2618", 1)]
        public void FormFactor_HelicalShowsVirtualTeeth(string helixAngle, int angleUnit)
        {
            // Angle unit 1 takes radians, and 0.2618 rad is 15°, so both rows must give the same
            // 20 virtual teeth and form factor.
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
            // A module of 4 starts another pass, and the change-zp question comes on the second
            // pass.
            phone.Do("type module_choice 4", "tap continue_loop");
            Assert.Contains("No. of Iterations iterations=1", phone.Screen);
            Assert.Contains("<Continue to next Iteration>", phone.Screen);
            phone.Do("tap continue_loop");
            Assert.StartsWith("[alert] Change zp: Would you like to change the value of zp?", phone.Screen);
            phone.Do("yes");
            Assert.Contains("Final Result obtained in:  iterations=2", phone.Screen);
            // Module 4 with 27 teeth at ratio 4 gives a centre distance of 4 × 27 × (1 + 4) / 2 =
            // 270.
            Assert.Contains("centre_distance=270", phone.Screen);
            Assert.Contains("teeth_num=27", phone.Screen);
            Assert.Contains("module_choice1=4", phone.Screen);
            // Teeth typed in teeth_enter become P_TEETH on the next page.
            phone.Do("type teeth_enter 20", "tap proceed");
            Assert.Contains("P_TEETH=20", phone.Screen);
        }

        [Fact]
        public void TeethIteration_AHardPinionIsCheckedForCrushingAtOnce()
        {
            // Both gears of C45 have BHN 400, above 350, so only crushing is checked, as in the
            // calculator test, and the result comes without iterating; the final no answers the
            // change-zp question.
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
            Assert.Contains("bending_stress=22.134", phone.Screen);
            Assert.Contains("P_TEETH=22", phone.Screen);
            Assert.Contains("gear_thickness=90.1", phone.Screen);
            // Gear teeth are 22 × 4 = 88, and with module 5 the diameters are 5 × 22 = 110 and 5 ×
            // 88 = 440.
            Assert.Contains("teeth_num_gear=88", phone.Screen);
            Assert.Contains("diameter_pinion=110", phone.Screen);
            Assert.Contains("diameter_gear=440", phone.Screen);
        }

        [Fact]
        public void AboutUs_TappingAProfileLinkOpensIt()
        {
            var phone = new Phone("menu", "tap 13");
            // Execute lists each URI opened during a command as an open: line and then clears the
            // list, so each tap's screen shows only the profile it opened.
            Assert.Contains("open: https://www.linkedin.com/in/alex-rowan-example/", phone.Do("tap 2").Screen);
            Assert.Contains("open: https://www.linkedin.com/in/sam-carter-example/", phone.Do("tap 4").Screen);
        }

        [Fact]
        public void ContactUs_TappingTheAddressOpensMailto()
        {
            var phone = new Phone("menu", "tap 14");
            Assert.Contains("This app is under Beta Testing", phone.Screen);
            // On the contact page the first numbered element is the address, and tapping it opens
            // a mailto URI.
            Assert.Contains("open: mailto:feedback@mail.example", phone.Do("tap 1").Screen);
        }
    }
}
