using Xamarin.Forms;

namespace Gears
{
    // On the phone these differed from their bases only by their renderers.
    public class RoundedEntry : Entry { }

    /// <summary>
    /// Empty bodies: each type behaves exactly like its Xamarin.Forms base control.
    /// </summary>
    public class RoundedEntryDisabled : Entry { }

    public class CustomPicker : Picker { }

    public class MyButton : Button { }
}
