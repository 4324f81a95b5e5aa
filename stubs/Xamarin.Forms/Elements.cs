// Stand-in for Xamarin.Forms' elements, layouts and controls: plain objects with the properties and events
// that the project's files and their XAML use. Nothing is drawn: each element shows itself on the console
// device's screen (Show) and takes the user's taps (Tap) there.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public class Element
    {
        internal readonly Dictionary<string, string> Attached = new Dictionary<string, string>();
        internal Dictionary<string, object> Names;

        internal void Present(Screen screen)
        {
            if (this is VisualElement visual && !visual.IsVisible)
                return;
            screen.Shown.Add(this);
            if (this is View view && view.GestureRecognizers.Count > 0)
                screen.Add(screen.Number(this));
            Show(screen);
        }

        internal virtual void Show(Screen screen) { }

        internal virtual void Tap() => throw new InvalidOperationException("it can't be tapped");

        internal virtual void Pick(int index) => throw new InvalidOperationException("it has no choices");
    }

    public class VisualElement : Element
    {
        public bool IsVisible { get; set; } = true;
        public bool IsEnabled { get; set; } = true;
        public double Opacity { get; set; } = 1;
        public double Scale { get; set; } = 1;
        public Color BackgroundColor { get; set; }

        /// <summary>
        /// Sets Opacity at once and ignores length and easing, unlike Xamarin.Forms, which animates
        /// over length milliseconds and completes the task at the end.
        /// </summary>
        public Task<bool> FadeTo(double opacity, uint length = 250, Easing easing = null)
        {
            Opacity = opacity;
            return Task.FromResult(false);
        }

        /// <summary>
        /// Sets Scale at once, with length and easing ignored, whereas Xamarin.Forms animates the
        /// change and completes the task when it ends.
        /// </summary>
        public Task<bool> ScaleTo(double scale, uint length = 250, Easing easing = null)
        {
            Scale = scale;
            return Task.FromResult(false);
        }

        /// <summary>
        /// Always reports success and moves no focus, and Unfocus below does nothing, whereas
        /// Xamarin.Forms asks the platform to focus or unfocus the control.
        /// </summary>
        public bool Focus() => true;

        public void Unfocus() { }
    }

    public class View : VisualElement
    {
        public LayoutOptions HorizontalOptions { get; set; }
        public LayoutOptions VerticalOptions { get; set; }
        public Thickness Margin { get; set; }
        public IList<TapGestureRecognizer> GestureRecognizers { get; } = new List<TapGestureRecognizer>();

        internal override void Tap()
        {
            if (GestureRecognizers.Count == 0)
                base.Tap();
            foreach (var recognizer in GestureRecognizers)
                recognizer.SendTapped(this);
        }
    }

    public class TapGestureRecognizer : Element
    {
        /// <summary>
        /// Not read: a single Tap fires Tapped whatever this holds, unlike Xamarin.Forms, which
        /// waits for this many taps.
        /// </summary>
        public int NumberOfTapsRequired { get; set; } = 1;
        public event EventHandler Tapped;

        internal void SendTapped(View view) => Tapped?.Invoke(view, EventArgs.Empty);
    }

    public class Layout : View
    {
        public Thickness Padding { get; set; }
    }

    [ContentProperty("Children")]
    public class Layout<T> : Layout where T : View
    {
        public IList<T> Children { get; } = new List<T>();
    }

    public class StackLayout : Layout<View>
    {
        public StackOrientation Orientation { get; set; }
        public double Spacing { get; set; } = 6;

        internal override void Show(Screen screen)
        {
            foreach (var child in Children)
            {
                child.Present(screen);
                if (Orientation == StackOrientation.Vertical)
                    screen.Break();
            }
        }
    }

    public class Grid : Layout<View>
    {
        public IList<RowDefinition> RowDefinitions { get; } = new List<RowDefinition>();
        public IList<ColumnDefinition> ColumnDefinitions { get; } = new List<ColumnDefinition>();

        // Each row of the grid is one line of the screen.
        internal override void Show(Screen screen)
        {
            foreach (var row in Children.GroupBy(c => Cell(c, "Grid.Row")).OrderBy(r => r.Key))
            {
                foreach (var child in row.OrderBy(c => Cell(c, "Grid.Column")))
                    child.Present(screen);
                screen.Break();
            }
        }

        static int Cell(View child, string attached) => child.Attached.TryGetValue(attached, out var value) ? int.Parse(value) : 0;
    }

    [ContentProperty("Content")]
    public class ScrollView : Layout
    {
        public View Content { get; set; }

        internal override void Show(Screen screen) => Content?.Present(screen);
    }

    public class Label : View
    {
        public string Text { get; set; }
        public Color TextColor { get; set; }
        public double FontSize { get; set; } = 14;
        public FontAttributes FontAttributes { get; set; }
        public TextAlignment HorizontalTextAlignment { get; set; }
        public TextAlignment VerticalTextAlignment { get; set; }
        public TextAlignment XAlign { get => HorizontalTextAlignment; set => HorizontalTextAlignment = value; }

        internal override void Show(Screen screen) => screen.Add(Text);
    }

    public class InputView : View
    {
        string text;

        public string Text
        {
            get => text;
            set
            {
                var old = text;
                if (old == value)
                    return;
                text = value;
                TextChanged?.Invoke(this, new TextChangedEventArgs(old, value));
            }
        }

        public string Placeholder { get; set; }
        public Keyboard Keyboard { get; set; }
        public int MaxLength { get; set; } = int.MaxValue;
        public Color TextColor { get; set; }
        public event EventHandler<TextChangedEventArgs> TextChanged;

        // An entry the user can type into is numbered; each shows its x:Name and text.
        internal override void Show(Screen screen)
        {
            var name = screen.NameOf(this);
            var shown = (name == null ? "" : name + "=") + (string.IsNullOrEmpty(Text) && Placeholder != null && IsEnabled ? "_ (" + Placeholder + ")" : Text);
            screen.Add(IsEnabled ? screen.Number(this) + " " + shown : shown);
        }
    }

    public class Entry : InputView
    {
        public ReturnType ReturnType { get; set; }
        public TextAlignment HorizontalTextAlignment { get; set; }
        public double FontSize { get; set; } = 14;
        public FontAttributes FontAttributes { get; set; }
        public event EventHandler Completed;

        internal void SendCompleted() => Completed?.Invoke(this, EventArgs.Empty);
    }

    public class Editor : InputView
    {
    }

    public class Button : View
    {
        public string Text { get; set; }
        public Color TextColor { get; set; }
        public FontAttributes FontAttributes { get; set; }
        public int CornerRadius { get; set; }
        public Thickness Padding { get; set; }
        public event EventHandler Clicked;

        internal override void Show(Screen screen) => screen.Add(screen.Number(this) + " <" + Text + ">");

        internal override void Tap()
        {
            if (IsEnabled)
                Clicked?.Invoke(this, EventArgs.Empty);
        }
    }

    [ContentProperty("Items")]
    public class Picker : View
    {
        int selectedIndex = -1;

        public string Title { get; set; }
        public IList<string> Items { get; private set; } = new List<string>();

        /// <summary>
        /// Items keeps only each item's ToString, so this getter and SelectedItem give strings back
        /// rather than the objects set, unlike Xamarin.Forms.
        /// </summary>
        public IList ItemsSource
        {
            get => (IList)Items;
            set
            {
                Items = value.Cast<object>().Select(item => item.ToString()).ToList();
                SelectedIndex = selectedIndex;
            }
        }

        // Clamped to the items, so that an index set before them stays -1.
        public int SelectedIndex
        {
            get => selectedIndex;
            set
            {
                var index = Math.Max(-1, Math.Min(value, Items.Count - 1));
                if (index == selectedIndex)
                    return;
                selectedIndex = index;
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public object SelectedItem
        {
            get => selectedIndex < 0 ? null : Items[selectedIndex];
            set => SelectedIndex = Items.IndexOf(value as string);
        }

        public event EventHandler SelectedIndexChanged;

        internal override void Show(Screen screen) =>
            screen.Add(screen.Number(this) + " " + screen.NameOf(this) + "=" + (SelectedItem ?? "(" + Title + ")")
                + " {" + string.Join(" | ", Items.Select((item, i) => i + " " + item)) + "}");

        internal override void Pick(int index)
        {
            if (index < 0 || index >= Items.Count)
                throw new ArgumentException("no choice " + index);
            SelectedIndex = index;
        }
    }

    public class Slider : View
    {
        double minimum, maximum = 1, value;

        /// <summary>
        /// No check that Minimum stays below Maximum, which Xamarin.Forms enforces by throwing.
        /// </summary>
        public double Minimum { get => minimum; set { minimum = value; Value = this.value; } }
        public double Maximum { get => maximum; set { maximum = value; Value = this.value; } }

        // Clamped to Minimum..Maximum.
        public double Value
        {
            get => value;
            set
            {
                var old = this.value;
                var clamped = Math.Max(minimum, Math.Min(maximum, value));
                if (clamped == old)
                    return;
                this.value = clamped;
                ValueChanged?.Invoke(this, new ValueChangedEventArgs(old, clamped));
            }
        }

        public Color MinimumTrackColor { get; set; }
        public Color MaximumTrackColor { get; set; }
        public Color ThumbColor { get; set; }
        public event EventHandler<ValueChangedEventArgs> ValueChanged;

        internal override void Show(Screen screen) =>
            screen.Add(screen.Number(this) + " " + screen.NameOf(this) + "=" + Value + " (" + Minimum + ".." + Maximum + ")");
    }

    public class Image : View
    {
        public string Source { get; set; }

        internal override void Show(Screen screen) => screen.Add("(image " + Source + ")");
    }

    public class ListView : View
    {
        object selectedItem;

        public bool HasUnevenRows { get; set; }
        public IEnumerable ItemsSource { get; set; }
        public DataTemplate ItemTemplate { get; set; }

        public object SelectedItem
        {
            get => selectedItem;
            set
            {
                if (Equals(selectedItem, value))
                    return;
                selectedItem = value;
                ItemSelected?.Invoke(this, new SelectedItemChangedEventArgs(value));
            }
        }

        public event EventHandler<SelectedItemChangedEventArgs> ItemSelected;

        // Each item is a numbered row, shown through the item template.
        internal override void Show(Screen screen)
        {
            foreach (var item in ItemsSource ?? new object[0])
            {
                screen.Add(screen.Number(new Row { List = this, Item = item }));
                ItemTemplate.CreateContent(item).Present(screen);
                screen.Break();
            }
        }

        class Row : Element
        {
            public ListView List;
            public object Item;

            internal override void Tap() => List.SelectedItem = Item;
        }
    }

    // Keeps its XAML and creates the cell for each item.
    public class DataTemplate
    {
        readonly Func<object, Element> create;

        /// <summary>
        /// Built only by the XAML loader from a function of the item, unlike Xamarin.Forms, whose
        /// DataTemplate takes a type or a parameterless function and passes the item as
        /// BindingContext.
        /// </summary>
        internal DataTemplate(Func<object, Element> create) { this.create = create; }

        internal Element CreateContent(object item) => create(item);
    }

    [ContentProperty("View")]
    public class ViewCell : Element
    {
        public View View { get; set; }

        internal override void Show(Screen screen) => View?.Present(screen);
    }

    public class ToolbarItem : Element
    {
        public string Icon { get; set; }
        public event EventHandler Clicked;

        internal override void Show(Screen screen) => screen.Add(screen.Number(this) + " " + Icon);

        internal override void Tap() => Clicked?.Invoke(this, EventArgs.Empty);
    }
}
