/*
 * Loads dialog scripts for the current language from two text assets, the level's own and a common
 * one, into a static table of sentence lists keyed by header line. A dialog starts at a line
 * beginning with @, continues with sentence lines whose parts are separated by ||, and ends at an
 * empty line. INIT must run before get can return anything. The file also defines the sentence
 * types: SentenceGeneric carries a duration and an optional action, and SentenceText adds speaker,
 * mood and text.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System;

public class DialogReader
{
    public static bool initialized = false;

    /// <summary>
    /// Keys are whole header lines including the @, so lookups must use the same form.
    /// </summary>
    private static Dictionary<string, List<SentenceGeneric>> DIALOGS = new Dictionary<string, List<SentenceGeneric>>();

    public static SentenceGeneric[] get(string id)
    {
        if (!DIALOGS.ContainsKey(id))
        {
            Debug.LogWarning("Requested dialog not loaded:" + id);
            return null;
        }
        // ToArray makes a new array on each call, but the sentence objects in it are the ones
        // stored here.
        return DIALOGS[id].ToArray();
    }

    public static string[] getKeys()
    {
        string[] ss = new string[DIALOGS.Keys.Count];
        DIALOGS.Keys.CopyTo(ss, 0);
        return ss;
    }


    private static readonly string[] SPLIT1 = new[] { "||" };

    private static readonly string[] SPLIT3 = new[] { "\n" };

    /// <summary>
    /// Clears the table, then loads &lt;language&gt;_&lt;level&gt; and &lt;language&gt;_common. A
    /// header found in both files gets the common sentences appended after the level ones.
    /// </summary>
    public static void INIT(SystemLanguage sl)
    {
        initialized = true;
        DIALOGS.Clear();
        // loads dialogs for levelXXX_en.txt
        string asname = sl.ToString() + "_" + APIGateway.UnityLevelName();
        LOAD(APIGateway.UnityLoadTextAsset(asname));

        // loads dialogs for common_en.txt
        asname = sl.ToString() + "_common";
        LOAD(APIGateway.UnityLoadTextAsset(asname));

        Debug.Log(sl.ToString() + "_" + APIGateway.UnityLevelName() + ".txt dialog file loaded. " + DIALOGS.Count + " dialogs read.");
    }

    private static void LOAD(TextAsset ta)
    {
        // A missing asset is skipped silently, so a level with no dialog file only gets the common
        // dialogs.
        if (ta == null) return;

        StringReader sr = new StringReader(ta.text);

        List<SentenceGeneric> ld = null;

        String line = null, curr = null;

        string[] sents;

        int i = 0;
        while ((line = sr.ReadLine()) != null)
        {
            i++;
            // Prefixes are tested on the untrimmed line, so an indented # or @ is not treated as a
            // comment or header.
            if (line.StartsWith("#"))
            { // comments
                continue;
            }
            else if (line.StartsWith("@"))
            { // dialog header
                // A header switches the current dialog. The key is created only when its first
                // body line arrives, so a header with no body adds nothing.
                curr = line;
            }
            else if (line.Trim().Length <= 0)
            { // empty line
                // A blank line closes the dialog, and lines after it count as orphans until the
                // next header.
                curr = null;
            }
            else if (curr != null)
            {
                if (!DIALOGS.ContainsKey(curr))
                {
                    DIALOGS.Add(curr, ld = new List<SentenceGeneric>());
                }
                else {
                    ld = DIALOGS[curr];
                }
                // A line starting with $ still creates the dialog key but adds no sentence.
                if (line.StartsWith("$"))
                {
                    Debug.LogWarningFormat("{2}:{1}:files contains logic: {0}", line, i, ta.name);
                }
                else {
                    // sentence
                    sents = line.Trim().Split(SPLIT1, StringSplitOptions.None);

                    // Fewer than three parts cannot form a sentence, so the line is skipped with a
                    // warning.
                    if (sents.Length < 3)
                    {
                        Debug.LogWarningFormat("{2}:{1}:incomplete sentence: {0} ", line, i, ta.name);
                        continue;
                    }
                    // With exactly three parts the duration comes from SentenceText.auto. In every
                    // case a literal backslash-n in the text becomes a line break.
                    if (sents.Length == 3) // character & mood, sprite, text
                    {
                        ld.Add(new SentenceText(CHAR.Key(sents[0]), MOOD.Key(sents[1]), sents[2].Replace("\\n", "\n")));
                    } else { // character, mood, delay_in_sec, text
                        // The delay always has a dot for its decimals, whatever the device's
                        // locale. Any parts beyond the fourth are dropped.
                        ld.Add(new SentenceText(CHAR.Key(sents[0]), MOOD.Key(sents[1]), float.Parse(sents[2], System.Globalization.CultureInfo.InvariantCulture), sents[3].Replace("\\n", "\n")));
                    }
                } // sentence
            }
            else
            {
                Debug.LogWarningFormat("{2}:{1}:orphan sentence: {0} ", line, i, ta.name);
            }
        }
        sr.Close();
        // verify

        foreach (List<SentenceGeneric> ll in DIALOGS.Values)
        {
            foreach (SentenceGeneric sg in ll)
            {
                if (!typeof(SentenceText).IsAssignableFrom(sg.GetType()))
                {
                    continue;
                }

                sents = (sg as SentenceText).str.Split(SPLIT3, StringSplitOptions.None);
                foreach (string s in sents)
                {
                    if (s.Length <= 36 ) continue;
                    Debug.LogWarningFormat("{2}:sentence '{0}' too long ({1})", s, s.Length, ta.name);
                }
            }
        }
    } // end load

} // end class

/// <summary>
/// Base sentence: duration defaults to DEFAULT_DURATION (2) and Call stays null unless given.
/// DialogControl treats any sentence that is not a SentenceText as logic and invokes Call.
/// </summary>
public class SentenceGeneric {

    public static float DEFAULT_DURATION = 2f;
    public float duration = DEFAULT_DURATION;

    public Action Call { get; set; }

    protected Dialog d;

    /// <summary>
    /// Shorthand for DialogReader.get, which returns null when the id is not loaded.
    /// </summary>
    public static SentenceGeneric[] at(string id)
    {
        return DialogReader.get(id);
    }

    [Obsolete]
    public static SentenceGeneric[] exec(Action a)
    {
        return new[] { new SentenceGeneric(DEFAULT_DURATION, a) };
    }

    public SentenceGeneric() { }

    public SentenceGeneric(float d)
    {
        this.duration = d;
    }

    public SentenceGeneric(float d, Action a)
    {
        this.Call = a;
        this.duration = d;
    }

    /// <summary>
    /// Stores the dialog being played so subclasses can reach it through d.
    /// </summary>
    public void onfocus(Dialog d)
    {
        this.d = d;
    }
}

[Obsolete]
public class SentenceLogic : SentenceGeneric
{
    public SentenceLogic(string src,string srcfile,int i)
    {
    }
    public string getSrc()
    {
        return null;
    }

}

/// <summary>
/// Fields a constructor leaves out keep their defaults: speaker CHAR.SELF and mood MOOD.NEUTRAL,
/// while the duration is either given or computed by auto.
/// </summary>
public class SentenceText : SentenceGeneric
{
    public static MOOD DEFAULT_MOOD = MOOD.NEUTRAL;
    public static CHAR DEFAULT_CHAR = CHAR.SELF;
    public string str;
    public MOOD mood = DEFAULT_MOOD;
    public CHAR who = DEFAULT_CHAR;

    public SentenceText(CHAR c, MOOD m, float d, string s)
    {
        this.mood = m;
        this.duration = d;
        this.str = s;
        this.who = c;
    }

    public SentenceText(CHAR c, float d, string s)
    {
        this.duration = d;
        this.str = s;
        this.who = c;
    }

    public SentenceText(CHAR c, MOOD m, string s)
    {
        this.mood = m;
        this.str = s;
        this.who = c;
        this.duration = auto(s);
    }
    public SentenceText(MOOD m, float d, string s)
    {
        this.mood = m;
        this.duration = d;
        this.str = s;
    }
    public SentenceText(MOOD m, string s)
    {
        this.mood = m;
        this.str = s;
        this.duration = auto(s);
    }
    public SentenceText(float d, string s)
    {
        this.duration = d;
        this.str = s;
        this.duration = d;
    }

    public SentenceText(CHAR c, string s)
    {
        this.str = s;
        this.who = c;
        this.duration = auto(s);
    }

    public SentenceText(string s)
    {
        this.str = s;
        this.duration = auto(s);
    }

    private static float AUTOLENP = 1f;

    private float auto(string s)
    {
        // Counts pieces split on single spaces, so a double space counts as an extra word. For
        // example, three words give 3*250/1000 + 1 = 1.75.
        return s.Split(' ').Length * 250 / 1000f + AUTOLENP;
    }
}
