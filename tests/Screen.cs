using System;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the example host on a script of commands and reads what it prints.</summary>
static class Screen
{
    /// <summary>All that the example printed for the script.</summary>
    public static string Run(params string[] commands)
    {
        var output = new StringWriter();
        Console.SetIn(new StringReader(string.Join("\n", commands)));
        Console.SetOut(output);
        Program.Main();
        return output.ToString();
    }

    /// <summary>The line of the last screen printed that starts with the view's name, without its indent.</summary>
    public static string Line(string output, string name) =>
        output.Substring(output.LastIndexOf("== ")).Split('\n').Select(l => l.Trim()).First(l => l.StartsWith(name + " "));
}
