/*
 * Loads logic event sequences from logic_<level> and logic_common into a static table keyed by
 * header line, parsing each body line into a LogicItem as it is read. The format mirrors the
 * dialog files but uses % headers. Lines under a header join its event until an empty line, #
 * lines are skipped, and any other line outside an event is reported as an orphan.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class LogicFileReader
{
    public static bool initialized = false;

    private static Dictionary<string, List<LogicItem>> EVENTS = new Dictionary<string, List<LogicItem>>();

    public static LogicItem[] get(string id)
    {
        // Ids starting with @ name a dialog, not an event. A one-item sequence is built whose line
        // is the id itself, so processing it sends that dialog.
        if (id.StartsWith("@"))
        {
            return new[] { new LogicItem(id,"<>",0,id) };
        }
        if (!EVENTS.ContainsKey(id))
        {
            Debug.LogWarning("Event sequence does not exist:" + id);
            return null;
        }
        return EVENTS[id].ToArray();
    }

    public static string[] getKeys()
    {
        string[] ss = new string[EVENTS.Keys.Count];
        EVENTS.Keys.CopyTo(ss,0);
        return ss;
    }

    public static void INIT()
    {
        
        initialized = true;
        EVENTS.Clear();
        string asname = "logic_" + APIGateway.UnityLevelName();
        LOAD(APIGateway.UnityLoadTextAsset(asname));

        asname = "logic_common";
        LOAD(APIGateway.UnityLoadTextAsset(asname));

        Debug.Log("logic_" + APIGateway.UnityLevelName() + ".txt logic file loaded. " + EVENTS.Count + " events read.");
    }

    private static void LOAD(TextAsset ta)
    {
        if (ta == null) return;

        StringReader sr = new StringReader(ta.text);

        List<LogicItem> ld = null;

        string line = null, curr = null;

        int i = 0;
        while ((line = sr.ReadLine()) != null)
        {
            i++;
            if (line.StartsWith("#"))
            { // comments
                continue;
            }
            else if (line.StartsWith("%"))
            { // event header
                curr = line;
            }
            else if (line.Trim().Length <= 0)
            { // empty line
                curr = null;
            }
            else if (curr != null)
            {
                if (!EVENTS.ContainsKey(curr))
                {
                    EVENTS.Add(curr, ld = new List<LogicItem>());
                }
                else {
                    ld = EVENTS[curr];
                }
                // Parsing happens here, so any scene object named by spanto or spanat must exist
                // when INIT runs.
                ld.Add(new LogicItem(line,ta.name,i,curr));
            }
            else
            {
                Debug.LogWarningFormat("{2}:{1}:orphan event: {0} ", line, i, ta.name);
            }
        }
        sr.Close();

    } // end load

} // end class
