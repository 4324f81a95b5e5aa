// Stand-in for the phone's screen and touch: the console device. It shows the open alert, else the menu
// while it is presented, else the top page of Detail, and takes the user's commands, one a line:
// type N TEXT, tap N, pick N INDEX, slide N VALUE, menu, back, yes / no / ok, quit.
// N is the number an interactive element has on the last screen, or its x:Name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace Xamarin.Forms
{
    public class ConsoleDevice
    {
        readonly Application app;
        Screen screen;

        public ConsoleDevice(Application app) { this.app = app; }

        public void Run(TextReader input, TextWriter output)
        {
            output.Write(Execute(""));
            string line;
            while ((line = input.ReadLine()) != null && line.Trim() != "quit")
            {
                output.WriteLine("> " + line);
                output.Write(Execute(line));
            }
        }

        // Carries out one command, runs the queued UI work until the app is quiet, and returns the screen.
        public string Execute(string command)
        {
            var output = new StringBuilder();
            try
            {
                Do(command.Trim());
            }
            catch (Exception e)
            {
                output.AppendLine("error: " + e.Message);
            }
            Settle(output);
            foreach (var uri in Device.Opened)
                output.AppendLine("open: " + uri);
            Device.Opened.Clear();
            return output.Append(Show()).ToString();
        }

        void Do(string command)
        {
            var words = command.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return;
            var main = app.MainPage as MasterDetailPage;
            if (Device.Alerts.Count > 0 && !new[] { "yes", "no", "ok" }.Contains(words[0]))
                throw new ArgumentException("answer the alert first: yes, no or ok");
            switch (words[0])
            {
                case "menu":
                    main.IsPresented = !main.IsPresented;
                    break;
                case "back":
                    var navigation = main.Detail as NavigationPage;
                    if (main.IsPresented)
                        main.IsPresented = false;
                    else if (navigation != null && navigation.Stack.Count > 1)
                        navigation.Stack.RemoveAt(navigation.Stack.Count - 1);
                    else
                        throw new ArgumentException("nothing to go back to");
                    break;
                case "yes":
                case "no":
                case "ok":
                    Answer(words[0]);
                    break;
                case "tap":
                    Target(words, 2).Tap();
                    break;
                case "type":
                    var entry = Target(words, 2) as InputView ?? throw new ArgumentException(words[1] + " is not an entry");
                    var text = words.Length > 2 ? words[2] : "";
                    // A typed text fires Completed at once, as if return were pressed after it; on
                    // a phone an Entry raises Completed only when the user finishes with the
                    // return key, so typing alone would not.
                    entry.Text = text.Substring(0, Math.Min(text.Length, entry.MaxLength));
                    (entry as Entry)?.SendCompleted();
                    break;
                case "pick":
                    Target(words, 3).Pick((int)Number(words[2]));
                    break;
                case "slide":
                    var slider = Target(words, 3) as Slider ?? throw new ArgumentException(words[1] + " is not a slider");
                    slider.Value = Number(words[2]);
                    break;
                default:
                    throw new ArgumentException("unknown command " + words[0]);
            }
        }

        void Answer(string answer)
        {
            if (Device.Alerts.Count == 0)
                throw new ArgumentException("no alert is open");
            var alert = Device.Alerts[0];
            if ((answer == "yes") != (alert.Accept != null) && answer != "no")
                throw new ArgumentException(alert.Accept != null ? "answer yes or no" : "answer ok");
            Device.Alerts.RemoveAt(0);
            alert.Answer.SetResult(answer == "yes");
        }

        Element Target(string[] words, int count)
        {
            if (words.Length < count)
                throw new ArgumentException(words[0] + " wants " + (count - 1) + " arguments");
            var key = words[1];
            if (int.TryParse(key, out var n))
                return n >= 1 && n <= screen.Numbered.Count ? screen.Numbered[n - 1] : throw new ArgumentException("no element " + n);
            if (screen.Page.Names != null && screen.Page.Names.TryGetValue(key, out var named) && screen.Shown.Contains(named))
                return (Element)named;
            throw new ArgumentException("no element " + key + " on the screen");
        }

        static double Number(string text) =>
            double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var number) ? number : throw new ArgumentException("a number is due, not " + text);

        // Runs the queued UI work whenever the worker threads are quiet, until nothing more comes.
        static void Settle(StringBuilder output)
        {
            while (true)
            {
                while (!Device.WorkersQuiet())
                    Thread.Sleep(1);
                if (Device.TryDequeue(out var work))
                {
                    try
                    {
                        work();
                    }
                    catch (Exception e)
                    {
                        output.AppendLine("error: " + e.Message);
                    }
                    continue;
                }
                Thread.Sleep(50);
                if (Device.Idle)
                    return;
            }
        }

        string Show()
        {
            var main = app.MainPage as MasterDetailPage;
            var page = main == null ? app.MainPage : main.IsPresented ? main.Master : main.Detail;
            screen = new Screen(page is NavigationPage navigation ? navigation.CurrentPage : page);
            if (Device.Alerts.Count > 0)
            {
                var alert = Device.Alerts[0];
                return "[alert] " + alert.Title + ": " + alert.Message + Environment.NewLine
                    + (alert.Accept != null ? "  yes: " + alert.Accept + "  no: " + alert.Cancel : "  ok: " + alert.Cancel) + Environment.NewLine;
            }
            screen.Add("== " + screen.Page.Title + " ==");
            screen.Break();
            if (screen.Page.ToolbarItems.Count > 0)
                screen.Add("toolbar:");
            foreach (var item in screen.Page.ToolbarItems)
                item.Present(screen);
            screen.Break();
            screen.Page.Present(screen);
            return screen.ToString();
        }
    }

    // What the console device shows: a line of parts at a time, and the elements numbered for the user.
    class Screen
    {
        readonly StringBuilder text = new StringBuilder();
        readonly List<string> line = new List<string>();
        readonly Dictionary<object, string> names;
        public readonly List<Element> Numbered = new List<Element>();
        public readonly HashSet<object> Shown = new HashSet<object>();

        public Screen(Page page)
        {
            Page = page;
            names = (page.Names ?? new Dictionary<string, object>()).ToDictionary(n => n.Value, n => n.Key);
        }

        public Page Page { get; }

        public string NameOf(Element element) => names.TryGetValue(element, out var name) ? name : null;

        public string Number(Element element)
        {
            Numbered.Add(element);
            return "[" + Numbered.Count + "]";
        }

        public void Add(string part)
        {
            if (!string.IsNullOrEmpty(part))
                line.Add(part);
        }

        public void Break()
        {
            if (line.Count > 0)
                text.AppendLine(string.Join(" ", line));
            line.Clear();
        }

        public override string ToString()
        {
            Break();
            return text.ToString();
        }
    }
}
