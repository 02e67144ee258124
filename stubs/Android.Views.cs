// Stand-in for the Android host (Mono.Android), which can't run here: views, widgets, colours and
// the animator, with only the members that the app calls.
using Android.Content;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Android.Views
{
    /// <summary>
    /// Only Down, Up and Move exist here. Android's enum also has Cancel and other actions.
    /// </summary>
    public enum MotionEventActions { Down = 0, Up = 1, Move = 2 }

    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public class MotionEvent
    {
        readonly float y;

        public MotionEvent(MotionEventActions action, float y)
        {
            Action = action;
            this.y = y;
        }

        public MotionEventActions Action { get; }
        public float GetY() => y;
    }

    public class View
    {
        public View(Context context) { }

        public int Id { get; set; }
        public ViewStates Visibility { get; set; }
        /// <summary>The colour that SetBackgroundColor set, if any.</summary>
        public Graphics.Color? Background { get; private set; }
        public readonly List<View> Children = new List<View>();
        internal XElement Xml;
        public int Top { get; internal set; }
        public int Height { get; internal set; }
        public float TranslationY { get; set; }

        public void SetBackgroundColor(Graphics.Color color) => Background = color;
        public float GetY() => Top + TranslationY;
        public void SetY(float y) => TranslationY = y - Top;

        public event EventHandler<TouchEventArgs> Touch;

        /// <summary>
        /// Only this view's own Touch handlers run here. Android's ViewGroup first passes the event
        /// on to its children.
        /// </summary>
        public void DispatchTouchEvent(MotionEvent e) => Touch?.Invoke(this, new TouchEventArgs(e));

        public T FindViewById<T>(int id) where T : View =>
            Id == id ? (T)this : Children.Select(c => c.FindViewById<T>(id)).FirstOrDefault(v => v != null);

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(MotionEvent e) => Event = e;
            public MotionEvent Event { get; }
        }
    }

    public class ViewGroup : View
    {
        public ViewGroup(Context context) : base(context) { }
        public void AddView(View child) => Children.Add(child);
    }
}

namespace Android.Widget
{
    public class LinearLayout : Views.ViewGroup { public LinearLayout(Context context) : base(context) { } }

    public class RelativeLayout : Views.ViewGroup { public RelativeLayout(Context context) : base(context) { } }

    public class TextView : Views.View
    {
        public TextView(Context context) : base(context) { }
        public string Text { get; set; } = "";
    }

    public class EditText : TextView { public EditText(Context context) : base(context) { } }
}

namespace Android.Graphics
{
    public readonly struct Color
    {
        readonly int argb;
        Color(int argb) => this.argb = argb;

        public static Color Argb(int alpha, int red, int green, int blue) => new Color(alpha << 24 | red << 16 | green << 8 | blue);
        public static Color Rgb(int red, int green, int blue) => Argb(255, red, green, blue);
        public int ToArgb() => argb;
    }
}

namespace Android.Animation
{
    public class ObjectAnimator
    {
        Views.View target;
        string propertyName;
        float end;
        long duration;
        bool cancelled;

        /// <summary>
        /// Only the last value is kept, so the property never takes the start value. Android
        /// animates from the first value given when there are several.
        /// </summary>
        public static ObjectAnimator OfFloat(Views.View target, string propertyName, params float[] values) =>
            new ObjectAnimator { target = target, propertyName = propertyName, end = values[values.Length - 1] };

        public ObjectAnimator SetDuration(long duration)
        {
            this.duration = duration;
            return this;
        }

        /// <summary>When the duration has passed, sets the property (translationY: TranslationY) to the end value, on the UI thread, unless cancelled.</summary>
        public async void Start()
        {
            await Task.Delay((int)duration);
            if (cancelled) return;
            var property = char.ToUpper(propertyName[0]) + propertyName.Substring(1);
            target.GetType().GetProperty(property).SetValue(target, end);
        }

        public void Cancel() => cancelled = true;
    }
}
