// Stand-in for Xamarin.Forms' value types, enums and event arguments: only those that the project's
// files and their XAML use.
using System;

namespace Xamarin.Forms
{
    public struct Color
    {
        readonly int rgb;

        Color(int rgb) { this.rgb = rgb; }

        public static Color FromRgb(int r, int g, int b) => new Color(r << 16 | g << 8 | b);
        /// <summary>
        /// Reads the hex digits as one number, so a three-digit form is not expanded and an alpha
        /// byte isn't kept apart, unlike Xamarin.Forms.
        /// </summary>
        public static Color FromHex(string hex) => new Color(Convert.ToInt32(hex.TrimStart('#'), 16));

        public static readonly Color Black = FromHex("#000000"), Blue = FromHex("#0000FF"),
            DarkGreen = FromHex("#006400"), Gainsboro = FromHex("#DCDCDC"), Green = FromHex("#008000"),
            LightGray = FromHex("#D3D3D3"), Red = FromHex("#FF0000"), White = FromHex("#FFFFFF");
    }

    public struct Thickness
    {
        readonly double left, top, right, bottom;

        public Thickness(double uniformSize) : this(uniformSize, uniformSize) { }
        public Thickness(double horizontalSize, double verticalSize) : this(horizontalSize, verticalSize, horizontalSize, verticalSize) { }
        public Thickness(double left, double top, double right, double bottom)
        {
            this.left = left; this.top = top; this.right = right; this.bottom = bottom;
        }

        public static implicit operator Thickness(double uniformSize) => new Thickness(uniformSize);
    }

    public enum GridUnitType { Absolute, Star, Auto }

    public struct GridLength
    {
        readonly double value;
        readonly GridUnitType type;

        public GridLength(double value, GridUnitType type) { this.value = value; this.type = type; }

        public static GridLength Auto => new GridLength(1, GridUnitType.Auto);
    }

    public class RowDefinition { public GridLength Height { get; set; } }

    public class ColumnDefinition { public GridLength Width { get; set; } }

    public struct LayoutOptions
    {
        readonly string name;

        LayoutOptions(string name) { this.name = name; }

        public static readonly LayoutOptions Center = new LayoutOptions("Center"), Fill = new LayoutOptions("Fill"),
            CenterAndExpand = new LayoutOptions("CenterAndExpand"), EndAndExpand = new LayoutOptions("EndAndExpand"),
            FillAndExpand = new LayoutOptions("FillAndExpand"), StartAndExpand = new LayoutOptions("StartAndExpand");
    }

    public class Keyboard
    {
        public static Keyboard Numeric { get; } = new Keyboard();
    }

    public class Easing
    {
        public static readonly Easing CubicInOut = new Easing(), SpringIn = new Easing(), SpringOut = new Easing();
    }

    /// <summary>
    /// No End member here, so an End alignment in XAML fails to parse, unlike Xamarin.Forms.
    /// </summary>
    public enum TextAlignment { Start, Center }

    [Flags]
    public enum FontAttributes { None, Bold }

    /// <summary>
    /// Lacks Go, Search and Send, so Next is 2 here but 3 in Xamarin.Forms.
    /// </summary>
    public enum ReturnType { Default, Done, Next }

    public enum StackOrientation { Vertical, Horizontal }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(string oldTextValue, string newTextValue)
        {
            OldTextValue = oldTextValue;
            NewTextValue = newTextValue;
        }

        public string OldTextValue { get; }
        public string NewTextValue { get; }
    }

    public class ValueChangedEventArgs : EventArgs
    {
        public ValueChangedEventArgs(double oldValue, double newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public double OldValue { get; }
        public double NewValue { get; }
    }

    public class SelectedItemChangedEventArgs : EventArgs
    {
        public SelectedItemChangedEventArgs(object selectedItem) { SelectedItem = selectedItem; }

        public object SelectedItem { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    sealed class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name) { Name = name; }

        public string Name { get; }
    }
}
