// The example: starts the game as Unity would and reads the host's commands from standard input,
// one a line, until the input ends or the game quits. See README.md for the commands.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Console.SetOut(new CollapsingWriter(Console.Out));
        Host.Start(args.Length > 0 ? args[0] : "playerprefs.json");
        string line;
        while (!Application.isQuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) continue;
            Console.Out.Flush();
            Console.WriteLine("> " + line.Trim());
            try
            {
                if (!Run(w, line.Trim().Substring(w[0].Length).Trim())) Console.WriteLine("? " + line.Trim());
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                Console.WriteLine("? " + line.Trim() + ": " + e.Message);
            }
        }
        // The input ended: the player closes the app.
        if (!Application.isQuitRequested) Application.Quit();
        Console.WriteLine("quit");
    }

    private static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    private static bool Run(string[] w, string rest)
    {
        switch (w[0])
        {
            case "head": Host.Head(F(w[1]), F(w[2]), F(w[3])); return true;
            case "look":
                float roll;
                if (w.Length > 2 && float.TryParse(w[w.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out roll))
                    return Host.Look(rest.Substring(0, rest.LastIndexOf(' ')).Trim(), roll);
                return Host.Look(rest);
            case "trigger": Host.Trigger(); return true;
            case "click": return Host.Click(rest);
            case "drag": return Host.Drag(F(w[1]), F(w[2]));
            case "axis": Host.Axis(w[1], F(w[2])); return true;
            case "key": Host.Key(w[1]); return true;
            case "wait": Host.Wait(F(w[1])); return true;
            case "show": Console.Write(Host.Show()); return true;
        }
        return false;
    }

    /// <summary>Like the Unity console's collapse: a line repeated at once is counted, not printed again.</summary>
    private sealed class CollapsingWriter : TextWriter
    {
        private readonly TextWriter inner;
        private string last;
        private int repeats;

        public CollapsingWriter(TextWriter inner) { this.inner = inner; }

        public override System.Text.Encoding Encoding { get { return inner.Encoding; } }

        public override void Write(char value) { inner.Write(value); }

        public override void WriteLine(string value)
        {
            if (value == last) { repeats++; return; }
            Flush();
            last = value;
            inner.WriteLine(value);
        }

        /// <summary>Notes the repeats so far; the next line is printed whatever it is.</summary>
        public override void Flush()
        {
            if (repeats > 0) inner.WriteLine("  (repeated " + repeats + " times)");
            repeats = 0;
            last = null;
            inner.Flush();
        }
    }
}
