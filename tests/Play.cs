using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

// Starts the host example as a player would, types the commands ('/' ends a line) and reads what it printed.
static class Play
{
    public static string Run(string commands, string platform = null)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "play.dll"));
        if (platform != null) start.ArgumentList.Add(platform);
        using Process p = Process.Start(start);
        p.StandardInput.Write(commands.Replace('/', '\n'));
        p.StandardInput.Close();
        return p.StandardOutput.ReadToEnd();
    }

    // Through the main menu and level select into the game at the level given.
    public static string Level(int level, string commands, string platform = null) =>
        Run("press PressStartBtn/press PressLevelBtn " + level + "/wait 1.1/" + commands, platform);

    // What each `show name` printed, in order, one string a show.
    public static string[] Shown(string output, string name) =>
        Regex.Matches(output, "^" + Regex.Escape(name) + "( active| inactive|:).*(\n  .*)*", RegexOptions.Multiline).Select(m => m.Value).ToArray();

    // A number that a show printed as name=value.
    public static float Field(string show, string name) =>
        float.Parse(Regex.Match(show, "[ ,]" + name + "=([-0-9.]+)").Groups[1].Value, CultureInfo.InvariantCulture);

    // A vector that a show printed after its label: position, euler, scale or center=.
    public static float[] Vector(string show, string label) =>
        Regex.Match(show, label + @" ?\(([-0-9.]+), ([-0-9.]+), ([-0-9.]+)\)").Groups.Values.Skip(1)
            .Select(g => float.Parse(g.Value, CultureInfo.InvariantCulture)).ToArray();

    // The scenes loaded, in order.
    public static string Scenes(string output) => string.Join(" ", Regex.Matches(output, "^scene (.*)$", RegexOptions.Multiline).Select(m => m.Groups[1].Value));

    public static int Count(string output, string line) => Regex.Matches(output, "^" + Regex.Escape(line) + "$", RegexOptions.Multiline).Count;
}
