/*
 * Runs the example host from a fresh launch and checks the home screen: the kind shown and
 * highlighted, the menu overlay and the panel's position, the link rows, the round trip through
 * the data screen, and the overlay's drag rules. Most tests read lines from the last screen
 * printed. One test drives Host directly to send a kind that the menu has no row for.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Widget;
using OneApi;
using OneApi.Activities.Data;
using Xunit;
using static Screen;

public class HomeTests
{
    const string OpenMenu = "touch Home_View_Menu up 0";

    [Fact]
    public void StartShowsPingWithTheMenuHidden()
    {
        var output = Run();
        Assert.Equal("Home_View_Method visible y=60 \"Ping\"", Line(output, "Home_View_Method"));
        Assert.Equal("layoutPing visible y=0 bg=#FFE8E3E3", Line(output, "layoutPing"));
        Assert.Equal("layoutPost visible y=80 bg=#FFFFFFFF", Line(output, "layoutPost"));
        Assert.Equal("Home_View_Menu_View gone y=0 bg=#B4000000", Line(output, "Home_View_Menu_View"));
        // 2020 is past the 2000 px height of the stub display, so the closed panel sits off
        // screen.
        Assert.Equal("linearLayout1 visible y=2020", Line(output, "linearLayout1"));
    }

    [Fact]
    public void MenuOpenerShowsTheDimmedMenu()
    {
        var output = Run(OpenMenu);
        Assert.Equal("Home_View_Menu_View visible y=0 bg=#B4000000", Line(output, "Home_View_Menu_View"));
        Assert.Equal("linearLayout1 visible y=1200", Line(output, "linearLayout1"));
    }

    [Fact]
    public void ChoosingAKindShowsItHighlightsItsRowAndClosesTheMenu()
    {
        // A row gets Down and then Up, as a real press would send them.
        var output = Run(OpenMenu, "touch layoutPut down 0", "touch layoutPut up 0");
        Assert.Equal("Home_View_Method visible y=60 \"Put\"", Line(output, "Home_View_Method"));
        Assert.Equal("layoutPut visible y=240 bg=#FFE8E3E3", Line(output, "layoutPut"));
        Assert.Equal("layoutPing visible y=0 bg=#FFFFFFFF", Line(output, "layoutPing"));
        Assert.StartsWith("Home_View_Menu_View gone", Line(output, "Home_View_Menu_View"));
    }

    [Theory]
    [InlineData("layoutPrivacy", "browser: https://fentefen.example/en/android/oneapi/privacy-policy")]
    [InlineData("layoutDeveloped", "browser: https://fentefen.example/en")]
    [InlineData("layoutRate", "intent: android.intent.action.VIEW https://play.google.com/store/apps/details?id=com.fentefen.oneapi")] // no store app here
    public void LinkRowsOpenTheirPage(string row, string opened)
    {
        // Rate sends an ACTION_VIEW intent. The stub Context prints it as an intent line because
        // its data is an http(s) link, while the other two rows print the browser line.
        Assert.Contains(opened + "\n", Run(OpenMenu, $"touch {row} up 0"));
    }

    [Fact]
    public void DataRowOpensTheDataScreenAndBackBringsHomeWithLinkAndKind()
    {
        var output = Run("type Home_View_Link http://a.test/x", OpenMenu, "touch layoutGet up 0", OpenMenu, "touch layoutData up 0", "back");
        // Each screen header prints the activity's type name, so this line shows that the data
        // screen was on screen before back.
        Assert.Contains("== Data_Activiy\n", output);
        Assert.Equal("Home_View_Link visible y=0 \"http://a.test/x\"", Line(output, "Home_View_Link"));
        Assert.Equal("Home_View_Method visible y=60 \"Get\"", Line(output, "Home_View_Method"));
        Assert.Equal("layoutGet visible y=160 bg=#FFE8E3E3", Line(output, "layoutGet"));
    }
}

public class MenuRuleTests
{
    [Theory]
    [InlineData(700, "visible", 1200)] // dragged to 1400: reopens
    [InlineData(400, "visible", 1200)] // dragged above the open spot: held there
    [InlineData(780, "gone", 2020)] // dragged to 1480: closes
    [InlineData(1300, "gone", 2020)] // dragged to the bottom edge: closes
    [InlineData(500, "gone", 2020)] // a tap: closes
    public void DragOnTheOverlayFollowsTheClampsAndSnaps(int moveTo, string overlay, int panelY)
    {
        // The drag starts with Down at y=500, and the drag distance is moveTo minus 500. For
        // example, 700 moves 200, which takes the panel from its open spot at 1200 to the 1400 in
        // the comment. 400 moves -100, above 1200, so the panel is held there.
        var output = Run("touch Home_View_Menu up 0", "touch Home_View_Menu_View down 500",
            $"touch Home_View_Menu_View move {moveTo}", $"touch Home_View_Menu_View up {moveTo}");
        Assert.StartsWith($"Home_View_Menu_View {overlay} ", Line(output, "Home_View_Menu_View"));
        Assert.Equal($"linearLayout1 visible y={panelY}", Line(output, "linearLayout1"));
    }

    [Fact]
    public void AnUnknownKindFromTheDataScreenChangesNothing()
    {
        // Patch comes in as an extra of a data screen that was launched directly, and back then
        // builds home from it.
        Host.Launch(new Intent(null, typeof(Data_Activiy)).PutExtra("Link", "http://a.test/x").PutExtra("RequestType", "Patch"));
        Host.Shown.OnBackPressed();
        Host.Pump();
        Assert.Equal("Ping", Host.Shown.FindViewById<TextView>(Resource.Id.Home_View_Method).Text);
        // Color.Rgb(232, 227, 227) is the #FFE8E3E3 that the printed tests show on a highlighted
        // row, so Ping keeps its highlight.
        Assert.Equal(Color.Rgb(232, 227, 227), Host.Shown.FindViewById<LinearLayout>(Resource.Id.layoutPing).Background);
    }
}
