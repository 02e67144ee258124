using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using OneApi;
using OneApi.Activities.Home;
using System;
using System.Linq;

/// <summary>
/// Plays the Android host: launches Home_Activity, then reads one command a line from standard
/// input: `touch ID down|move|up Y`, `type ID TEXT` or `back`, where ID is an android:id or ID/N,
/// the N-th child of that view. After the launch and after each command it prints the screen.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Host.Launch(new Intent(null, typeof(Home_Activity)));
        Show();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (Do(line.Split(' '))) Show();
            else Console.WriteLine("?");
        }
    }

    static bool Do(string[] words)
    {
        var view = words.Length > 1 ? Find(words[1]) : null;
        switch (words[0])
        {
            case "touch" when view != null && words.Length == 4
                && Enum.TryParse<MotionEventActions>(words[2], true, out var action) && float.TryParse(words[3], out var y):
                view.DispatchTouchEvent(new MotionEvent(action, y));
                return true;
            case "type" when view is EditText edit:
                edit.Text = string.Join(' ', words.Skip(2));
                return true;
            case "back" when words.Length == 1:
                Host.Shown.OnBackPressed();
                return true;
        }
        return false;
    }

    static View Find(string path)
    {
        var parts = path.Split('/');
        var field = typeof(Resource.Id).GetField(parts[0]);
        var view = field == null ? null : Host.Shown?.FindViewById<View>((int)field.GetValue(null));
        if (parts.Length == 1) return view;
        return parts.Length == 2 && int.TryParse(parts[1], out var n) ? view?.Children.ElementAtOrDefault(n) : null;
    }

    static void Show()
    {
        Host.Pump();
        Console.WriteLine("== " + Host.Shown?.GetType().Name);
        if (Host.Shown != null) Show(Host.Shown.ContentView, 0);
    }

    static void Show(View view, int depth)
    {
        var name = typeof(Resource.Id).GetFields().FirstOrDefault(f => (int)f.GetValue(null) == view.Id)?.Name ?? view.GetType().Name;
        var line = $"{new string(' ', 2 * depth)}{name} {view.Visibility.ToString().ToLower()} y={view.GetY()}";
        if (view.Background is Android.Graphics.Color color) line += $" bg=#{color.ToArgb():X8}";
        if (view is TextView text && text.Text != "") line += $" \"{text.Text}\"";
        Console.WriteLine(line);
        foreach (var child in view.Children) Show(child, depth + 1);
    }
}
