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
        }

        [Fact]
        public void Menu_EachEntryOpensItsPage()
        {
            var pages = new[]
            {
                (2, "First of all we need to find the Pinion Torque."), (3, "Select Material of Pinion"), (4, "Failure in crushing and bending for pinion:"),
                (5, "Select Material of Gear"), (6, "Failure in crushing and bending for gear:"),
                (7, "Centre Distance Calculations"), (8, "Verification of Kd*Kc"), (9, "New Values"),
                (10, "Form Factor Calculations"), (11, "Step 12"), (12, "Result"), (13, "== About Us =="),
                (14, "== Contact Us =="), (1, "Choose any two of the following:"),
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
    }
}
