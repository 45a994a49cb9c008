// Stands in for Android.Graphics and Android.Graphics.Drawables (Xamarin.Android): only the members the code calls.
namespace Android.Graphics
{
    public class Paint
    {
        public enum Align
        {
            Left,
            Center,
            Right
        }

        public float TextSize { get; set; }
        public Align TextAlign { get; set; }
        public Typeface Typeface { get; private set; }

        public Typeface SetTypeface(Typeface typeface)
        {
            Typeface = typeface;
            return typeface;
        }
    }

    public class Typeface
    {
        public static Typeface Default { get; } = new Typeface();
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable
    {
        /// <summary>
        /// Declares no members, unlike Android's Drawable.Callback, which requires
        /// InvalidateDrawable, ScheduleDrawable and UnscheduleDrawable.
        /// </summary>
        public interface ICallback
        {
        }
    }
}
