using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Gears.Tests
{
    // The app started afresh on the console device, as the phone loads it, and driven like a user.
    class Phone
    {
        /// <summary>
        /// The models keep their state in static fields, so tests share it. Each Phone resets the
        /// fields from this snapshot, and the assembly attribute above turns off parallel runs so
        /// that two tests never touch them at once.
        /// </summary>
        static Dictionary<FieldInfo, object> initial;

        readonly ConsoleDevice device;

        public Phone(params string[] commands)
        {
            // The reset comes before the app is built, so its pages read the values from load
            // time, not those an earlier test left.
            ResetModels();
            Forms.Init();
            device = new ConsoleDevice(new App());
            // An empty command only draws the first page, so Screen holds the input page before
            // any command is given.
            Screen = device.Execute("");
            Do(commands);
        }

        public string Screen { get; private set; }

        /// <summary>
        /// Only the last screen is kept; returning this lets a test chain commands and then read
        /// Screen.
        /// </summary>
        public Phone Do(params string[] commands)
        {
            foreach (var command in commands)
                Screen = device.Execute(command);
            return this;
        }

        // Taps the button that shows this text.
        public Phone Press(string button) => Do("tap " + Regex.Match(Screen, @"\[(\d+)\] <" + button + ">").Groups[1].Value);

        // A spur pair of 10 kW, pinion 1440 rpm and ratio 4 at 20 degrees, through each step to the page named.
        public static readonly string[] Input = { "type power 10", "tap op1", "tap op3", "type prpm 1440", "type grr 4" };
        /// <summary>
        /// Input plus Calculate lands on the torque page (Step 2), where Pinion Torque is 66314.56
        /// N.mm.
        /// </summary>
        public static readonly string[] ToStep2 = Input.Concat(new[] { "tap calculate" }).ToArray();
        /// <summary>
        /// Each entry holds the commands that leave its page for the next one. A name that is not
        /// listed, such as "Result", runs every entry and ends past Step 12.
        /// </summary>
        public static Phone At(string step)
        {
            // PROCEED on the torque page opens the pinion material page, "Step 4.1".
            var phone = new Phone(ToStep2).Press("PROCEED");
            foreach (var (page, commands) in new[]
            {
                ("Step 4.1", new[] { "type hrs 20000", "tap proceed" }),
                ("Step 4.2", new[] { "type sftyfctr 2", "tap proceed" }),
                ("Step 4.3", new[] { "tap proceed" }),
                ("Step 4.4", new[] { "type sftyfctr 2", "tap proceed" }),
                ("Steps 5, 6, 7", new[] { "tap proceed" }),
                ("Step 8.1", new[] { "tap proceed" }),
                ("Step 8.2", new[] { "tap proceed" }),
                ("Steps 9, 10, 11", new[] { "tap proceed" }),
                ("Step 12", new[] { "tap continue_loop", "no", "tap proceed" }),
            })
            {
                // The check comes before the commands, so the phone stops on the named page
                // instead of leaving it.
                if (page == step)
                    return phone;
                phone.Do(commands);
            }
            return phone;
        }

        // The models are static: each test starts from the values they had when the tests were loaded.
        [ModuleInitializer]
        internal static void RememberModels() =>
            initial = typeof(App).Assembly.GetTypes()
                .Where(t => t.Namespace != null && (t.Namespace.StartsWith("Gears.Models") || t.Namespace == "Gears.Services"))
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Where(f => !f.IsLiteral && !f.IsInitOnly)
                .ToDictionary(f => f, f => Copy(f.GetValue(null)));

        /// <summary>
        /// The snapshot is taken once, when the test assembly loads. Constants and readonly fields
        /// are left out of it because they cannot be set back.
        /// </summary>
        public static void ResetModels()
        {
            foreach (var field in initial)
                field.Key.SetValue(null, Copy(field.Value));
        }

        /// <summary>
        /// Arrays are cloned both when taken and when restored, so a test that writes an element
        /// changes neither the snapshot nor the next test. Other values are passed back as they
        /// are.
        /// </summary>
        static object Copy(object value) => value is double[] array ? array.Clone() : value;
    }
}
