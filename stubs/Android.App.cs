// Stand-in for the Android host (Mono.Android), which can't run here: only the members that the
// app calls, plus the host's own part: the shown activities, the UI thread and the layout inflater.
using Android.Content;
using Android.OS;
using Android.Views;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;

namespace Android.App
{
    public class ActivityAttribute : Attribute
    {
        public string Theme;
        public Content.PM.ScreenOrientation ScreenOrientation;
    }

    public class Activity : Context
    {
        public Intent Intent { get; set; }
        public View ContentView { get; private set; }

        protected virtual void OnCreate(Bundle savedInstanceState) { }

        public void SetContentView(int layoutResID) => ContentView = Host.Inflate(GetType().Assembly, layoutResID);

        public T FindViewById<T>(int id) where T : View => ContentView.FindViewById<T>(id);

        public void Finish() => Host.Activities.Remove(this);

        public virtual void OnBackPressed() => Finish();

        internal static void Start(Intent intent)
        {
            var activity = (Activity)Activator.CreateInstance(intent.Component);
            activity.Intent = intent;
            Host.Activities.Add(activity);
            activity.OnCreate(null);
        }
    }

    /// <summary>
    /// The host: the shown activity is the last one started and not finished. OnCreate and every
    /// event run on the thread that called Launch, whose SynchronizationContext queues posted work
    /// until Pump runs it.
    /// </summary>
    public static class Host
    {
        public static readonly List<Activity> Activities = new List<Activity>();
        public static Activity Shown => Activities.LastOrDefault();
        static readonly UiThread ui = new UiThread();
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";

        public static void Launch(Intent intent)
        {
            Activities.Clear();
            // The caller may be a pool thread (a test's) that waits in Pump: more pool threads keep
            // the timers behind Task.Delay on time meanwhile.
            ThreadPool.SetMinThreads(8, 8);
            SynchronizationContext.SetSynchronizationContext(ui);
            Activity.Start(intent);
        }

        /// <summary>Runs the queued work for the given time, then lays out the shown screen again.</summary>
        public static void Pump(int milliseconds = 400)
        {
            var end = Environment.TickCount64 + milliseconds;
            while (ui.Queue.TryTake(out var work, (int)Math.Max(0, end - Environment.TickCount64))) work();
            if (Shown != null) Layout(Shown.ContentView, (int)Xamarin.Essentials.DeviceDisplay.MainDisplayInfo.Height);
        }

        /// <summary>
        /// Builds the views of Resources/layout/NAME.xml, NAME being the Resource.Layout field with
        /// that value, and gives each the value of the Resource.Id field that its android:id names.
        /// </summary>
        internal static View Inflate(Assembly app, int layout)
        {
            var resource = app.GetTypes().First(t => t.Name == "Resource");
            var name = resource.GetNestedType("Layout").GetFields().First(f => (int)f.GetValue(null) == layout).Name;
            var root = Build(XElement.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "layout", name + ".xml")), resource.GetNestedType("Id"));
            Layout(root, (int)Xamarin.Essentials.DeviceDisplay.MainDisplayInfo.Height);
            return root;
        }

        static View Build(XElement element, Type ids)
        {
            var view = (View)Activator.CreateInstance(typeof(View).Assembly.GetType("Android.Widget." + element.Name.LocalName), (Context)null);
            view.Xml = element;
            var id = (string)element.Attribute(android + "id");
            if (id != null) view.Id = (int)ids.GetField(id.Substring(id.IndexOf('/') + 1)).GetValue(null);
            foreach (var child in element.Elements()) ((ViewGroup)view).AddView(Build(child, ids));
            return view;
        }

        /// <summary>
        /// A plain layout pass: layout_height in px (or dp at density 1), match_parent or
        /// wrap_content (the sum of the children); tops stacked in a vertical LinearLayout, and at
        /// the bottom for a child with layout_alignParentBottom.
        /// </summary>
        static void Layout(View view, int parentHeight)
        {
            var height = (string)view.Xml?.Attribute(android + "layout_height") ?? "wrap_content";
            view.Height = height == "match_parent" ? parentHeight : int.TryParse(height.TrimEnd('d', 'p', 'x'), out var px) ? px : 0;
            foreach (var child in view.Children) Layout(child, view.Height);
            if (height == "wrap_content") view.Height = view.Children.Sum(c => c.Height);
            var vertical = (string)view.Xml?.Attribute(android + "orientation") == "vertical";
            var top = 0;
            foreach (var child in view.Children)
            {
                child.Top = vertical ? top : (string)child.Xml?.Attribute(android + "layout_alignParentBottom") == "true" ? view.Height - child.Height : 0;
                top += child.Height;
            }
        }

        class UiThread : SynchronizationContext
        {
            public readonly BlockingCollection<Action> Queue = new BlockingCollection<Action>();
            public override void Post(SendOrPostCallback d, object state) => Queue.Add(() => d(state));
        }
    }
}

namespace Android.Content
{
    public class Context
    {
        /// <summary>
        /// Starts the intent's activity. Of other apps the device has a browser alone, which prints
        /// an http(s) link; no app handles any other intent.
        /// </summary>
        public void StartActivity(Intent intent)
        {
            if (intent.Component != null) App.Activity.Start(intent);
            else if (intent.Data?.ToString().StartsWith("http") == true) Console.WriteLine($"intent: {intent.Action} {intent.Data}");
            else throw new ActivityNotFoundException();
        }
    }

    public class ActivityNotFoundException : Exception { }

    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";
        public readonly Type Component;
        public readonly string Action;
        public readonly Net.Uri Data;
        readonly Dictionary<string, string> extras = new Dictionary<string, string>();

        public Intent(Context context, Type type) => Component = type;

        public Intent(string action, Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public Intent PutExtra(string name, string value)
        {
            extras[name] = value;
            return this;
        }

        public string GetStringExtra(string name) => extras.GetValueOrDefault(name);
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Portrait = 1 }
}

namespace Android.OS
{
    public class Bundle { }
}

namespace Android.Net
{
    public class Uri
    {
        string text;
        public static Uri Parse(string uriString) => new Uri { text = uriString };
        public override string ToString() => text;
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        /// <summary>The ids here are the designer's constants: nothing to update.</summary>
        public static void UpdateIdValues() { }
    }
}
