/*
 * Each test runs the example host from launch in a fresh temporary folder, scripts the home screen
 * to reach the data screen, and checks the rows in the last screen printed and the JSON file that
 * saving writes. The folder is made before each test and deleted after it, and only the file name
 * AppData.json ties the tests to what the data screen writes.
 */
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Linq;
using Xunit;
using static Screen;

public class DataTests : IDisposable
{
    const string OpenMenu = "touch Home_View_Menu up 0";
    const string OpenData = "touch layoutData up 0";
    /// <summary>
    /// A new GUID per test keeps each test's file apart, because xUnit builds a new instance for
    /// every test and Dispose deletes the whole GUID folder.
    /// </summary>
    readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "Documents");

    /// <summary>The app's files folder, SpecialFolder.Personal, is $HOME/Documents here.</summary>
    public DataTests()
    {
        Directory.CreateDirectory(folder);
        Environment.SetEnvironmentVariable("HOME", Path.GetDirectoryName(folder));
    }

    public void Dispose() => Directory.Delete(Path.GetDirectoryName(folder), true);

    /// <summary>
    /// Rows built in code carry no android:id, so Show prints them under their type name, TextView;
    /// the named views of the layout are left out this way.
    /// </summary>
    static string[] Rows(string output) =>
        output.Substring(output.LastIndexOf("== ")).Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("TextView ")).ToArray();

    [Fact]
    public void SavedLinksAreListedAndKeptInTheFile()
    {
        // Each round types a link, picks a kind in the menu, opens the data screen, saves and goes
        // back; back rebuilds home from the link and kind, so the second round starts on home
        // again.
        var output = Run("type Home_View_Link http://a.test/x", OpenMenu, "touch layoutGet up 0", OpenMenu, OpenData, "touch Data_View_Save up 0", "back",
            "type Home_View_Link http://b.test/y", OpenMenu, "touch layoutPost up 0", OpenMenu, OpenData, "touch Data_View_Save up 0", "back", OpenMenu, OpenData);
        var rows = Rows(output);
        Assert.Equal(2, rows.Length);
        Assert.StartsWith("TextView visible y=0 \"Get http://a.test/x ", rows[0]);
        Assert.StartsWith("TextView visible y=0 \"Post http://b.test/y ", rows[1]);
        var saved = JObject.Parse(File.ReadAllText(Path.Combine(folder, "AppData.json")));
        Assert.Equal("http://b.test/y", (string)saved["curentLink"]);
        Assert.Equal("Post", (string)saved["requestType"]);
        // An id is the list's count plus one at save time, so two saves give 1 and then 2.
        Assert.Equal(new[] { 1, 2 }, saved["links"].Select(l => (int)l["id"]));
    }

    [Fact]
    public void AnEmptyLinkSavesNothing()
    {
        // No link is typed before the save, so Save returns at its empty-link check, and no row or
        // file appears.
        Assert.Empty(Rows(Run(OpenMenu, OpenData, "touch Data_View_Save up 0")));
        Assert.False(File.Exists(Path.Combine(folder, "AppData.json")));
    }

    [Fact]
    public void ASavedRowBringsItsLinkAndKindBackToHome()
    {
        File.WriteAllText(Path.Combine(folder, "AppData.json"),
            "{\"curentLink\":\"http://a.test/x\",\"requestType\":\"Delete\",\"links\":[{\"id\":1,\"link\":\"http://a.test/x\",\"dateTime\":\"\",\"requestType\":\"Delete\"}]}");
        // The typed link b is replaced: Data_View_List/0 is the row for the entry written above,
        // and its Up opens home with that entry's link and kind.
        var output = Run("type Home_View_Link http://b.test/y", OpenMenu, OpenData, "touch Data_View_List/0 up 0");
        Assert.Equal("Home_View_Link visible y=0 \"http://a.test/x\"", Line(output, "Home_View_Link"));
        Assert.Equal("Home_View_Method visible y=60 \"Delete\"", Line(output, "Home_View_Method"));
        Assert.Equal("layoutDelete visible y=320 bg=#FFE8E3E3", Line(output, "layoutDelete"));
    }
}
