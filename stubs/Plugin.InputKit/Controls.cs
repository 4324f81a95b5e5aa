// Stand-in for Xamarin.Forms.InputKit (namespace Plugin.InputKit): the radio button group, its radio buttons
// and the check box, with the members that the project's files and their XAML use.
using System;
using Xamarin.Forms;

namespace Plugin.InputKit.Shared.Controls
{
    public class RadioButtonGroupView : StackLayout
    {
        int selectedIndex = -1;

        public int SelectedIndex
        {
            get => selectedIndex;
            set
            {
                if (value == selectedIndex)
                    return;
                selectedIndex = value;
                SelectedItemChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler SelectedItemChanged;

        internal override void Show(Screen screen)
        {
            foreach (var child in Children)
                if (child is RadioButton radio)
                    radio.Group = this;
            base.Show(screen);
        }

        internal override void Pick(int index)
        {
            if (index < 0 || index >= Children.Count)
                throw new ArgumentException("no choice " + index);
            SelectedIndex = index;
        }
    }

    public class RadioButton : View
    {
        internal RadioButtonGroupView Group;

        public string Text { get; set; }
        /// <summary>
        /// Color and CircleColor are only stored here and never drawn, whereas InputKit colours the
        /// radio circle with them.
        /// </summary>
        public Color Color { get; set; }
        public Color CircleColor { get; set; }

        internal override void Show(Screen screen) =>
            screen.Add(screen.Number(this) + (Group.Children.IndexOf(this) == Group.SelectedIndex ? " (*) " : " ( ) ") + Text);

        internal override void Tap() => Group.SelectedIndex = Group.Children.IndexOf(this);
    }

    public class CheckBox : View
    {
        bool isChecked;

        public enum CheckType { Check }

        public string Text { get; set; }
        public CheckType Type { get; set; }
        public Color Color { get; set; }
        public Color BorderColor { get; set; }
        public Color BoxBackgroundColor { get; set; }
        public Color TextColor { get; set; }

        public bool IsChecked
        {
            get => isChecked;
            set
            {
                if (value == isChecked)
                    return;
                isChecked = value;
                CheckChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler CheckChanged;

        internal override void Show(Screen screen) =>
            screen.Add(screen.Number(this) + (IsChecked ? " [x] " : " [ ] ") + Text + (IsEnabled ? "" : " (disabled)"));

        // A tap toggles it only when it is enabled.
        internal override void Tap()
        {
            if (IsEnabled)
                IsChecked = !IsChecked;
        }
    }
}
