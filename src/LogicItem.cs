/*
 * Compiles one logic line into a delegate at construction and runs it on process. parse tokenizes
 * on spaces, keeping brace blocks as single tokens, then picks a command by the first word.
 * Condition, fade and delay commands compile their brace blocks into child LogicItems up front;
 * these run only when the condition holds or the fade or timer callback fires. Lines beginning
 * with % or @ route to another event sequence or a dialog at run time. The source file, line
 * number and id kept on each item appear only in warnings.
 */
using UnityEngine;
using System;
using System.Text;

public class LogicItem  {

    public static LogicItem[] at(string id)
    {
        return LogicFileReader.get(id);
    }

    public static void process(LogicItem[] lis)
    {
        // Runs items in array order. A null array, which is what an unknown event id yields, does
        // nothing.
        if (lis == null)
        {
            return;
        }
        for (int i = 0; i < lis.Length; i++)
        {
            lis[i].process();
        }
    }

    private Action __command;
    private string __id;
    private string __src_line;
    private string __src_file;
    private int __src_iline;

    private static Action fb;

    // dynamics
    protected LogicItem(LogicItem s, string id, string src)
    {
        // Child items of a brace block inherit the parent's file and line and get an id made of
        // the parent id, a colon and the index, e.g. %door:0.
        __src_file = s.__src_file;
        __src_iline = s.__src_iline;
        __id = string.Format("{0}:{1}",s.__id,id);
        __src_line = src;
        parse();
    }

    public LogicItem(Transform source, string src)
    {
        __src_file = source.name;
        // Items built from a scene object have no file line, marked by -1, and use the object's
        // instance id as their id.
        __src_iline = -1;
        __id = source.GetInstanceID().ToString();
        __src_line = src;
        parse();
    }

    public LogicItem(string src,string __src_file,int __src_iline,string id)
    {
        this.__src_file = __src_file;
        this.__src_iline = __src_iline;
        this.__id = id;
        __src_line = src;
        parse();
    }

    private static readonly string[] SPLIT_SPACE = new string[] { " " };

    private static readonly string[] SPLIT_SC = new string[] { ";" };

    public void process()
    {
        // A line that failed to parse leaves __command null, so process does nothing for it.
        if (__command != null)
        {
            __command.Invoke();
        }
    }

    public string getSrc()
    {
        return __src_file + ":" + __src_iline + ":" + __src_line;
    }

    private void def(Action a)
    {
        this.__command = a;
    }

    private void parse()
    {
        StringBuilder sb = new StringBuilder(__src_line.Trim());

        bool bleft = false;
        // Spaces inside braces become ^ so a block survives the space split as one token, and
        // genblock turns them back. Braces don't nest: the first } ends the protected span.
        // Example: if lit {store a 1;inc b} gives the tokens if, lit and {store^a^1;inc^b}.
        for (int i = 0; i < sb.Length; i++)
        {
            if (sb[i] == '{')
            {
                bleft = true;
            }
            if (sb[i] == '}')
            {
                bleft = false;
            }
            if (sb[i] == ' ' && bleft)
            {
                sb[i] = '^';
            }
        }

        // Operand counts are not checked. A missing token throws IndexOutOfRangeException at parse
        // time when it is read here, and at run time when it is read inside the delegate.
        string[] vars = sb.ToString().Split(SPLIT_SPACE, StringSplitOptions.None);

        #region store
        if (vars[0].Equals("store"))
        {
            // With a value, store passes the token as a string; with only a name, it stores 0.
            if (vars.Length > 2)
            {
                def(delegate
                {
                    GameState.store(vars[1], vars[2]);
                });
            }
            else
            {
                def(delegate
                {
                    GameState.store(vars[1], 0);
                });
            }
        }
        #endregion
        #region if*

        else if (vars[0].Equals("if"))
        {
            // Blocks are compiled once at parse time; the delegate only tests the flag with
            // GameState.retrb and runs them.
            LogicItem[] ar = genblock(vars[2]);
            def(delegate
            {
                if (GameState.retrb(vars[1]))
                {
                    LogicItem.process(ar);
                }
            });
        }
        else if (vars[0].Equals("ifeq"))
        {
            // ifeq and ifgt compare operand tokens 1 and 2 through GameState and run block 3.
            LogicItem[] ar = genblock(vars[3]);
            def(delegate
            {
                if (GameState.equals(vars[1], vars[2]))
                {
                    LogicItem.process(ar);
                }
            });
        }
        else if (vars[0].Equals("ifgt"))
        {
            LogicItem[] ar = genblock(vars[3]);
            def(delegate
            {
                if (GameState.greater(vars[1], vars[2]))
                {
                    LogicItem.process(ar);
                }
            });
        }
        else if (vars[0].Equals("ifgtelse"))
        {
            // ifgtelse runs block 3 when greater holds and block 4 otherwise.
            LogicItem[] ar = genblock(vars[3]);
            LogicItem[] ar2 = genblock(vars[4]);
            def(delegate
            {
                if (GameState.greater(vars[1], vars[2]))
                {
                    LogicItem.process(ar);
                }
                else
                {
                    LogicItem.process(ar2);
                }
            });
        }
        else if (vars[0].Equals("ifnot"))
        {
            LogicItem[] ar = genblock(vars[2]);
            def(delegate
            {
                if (!GameState.retrb(vars[1]))
                {
                    LogicItem.process(ar);
                }
            });
        }
        else if (vars[0].Equals("ifelse"))
        {
            // Block 2 runs when the flag is set, block 3 otherwise.
            LogicItem[] ar = genblock(vars[2]);
            LogicItem[] ar2 = genblock(vars[3]);
            def(delegate
            {
                if (GameState.retrb(vars[1]))
                {
                    LogicItem.process(ar);
                }
                else
                {
                    LogicItem.process(ar2);
                }
            });
        }
        #endregion
        #region fadein
        else if (vars[0].Equals("fadein"))
        {
            LogicItem[] ar = genblock(vars[2]);
            def(delegate
            {
                // The speed token is parsed on each run. Without a FaderControl the block runs at
                // once with a warning, so the sequence goes on unfaded.
                if (FaderControl.exists())
                {
                    FaderControl.setSpeed(UTILS.atof(vars[1]));
                    // The block runs from the fade's callback, not inline, so when it fires is up
                    // to FaderControl.
                    FaderControl.fadeOutFromBlack(delegate
                    {
                        LogicItem.process(ar);
                    });
                }
                else
                {
                    Debug.LogWarning("FaderControl not initialized!");
                    LogicItem.process(ar);
                }
            });
        }
        #endregion
        #region crossfade
        else if (vars[0].Equals("crossfade"))
        {
            LogicItem[] ar = genblock(vars[2]);
            def(delegate
            {
                if (FaderControl.exists())
                {
                    FaderControl.setSpeed(UTILS.atof(vars[1]));
                    FaderControl.crossFade(delegate
                    {
                        LogicItem.process(ar);
                    });
                }
                else
                {
                    Debug.LogWarning("FaderControl not initialized!");
                    LogicItem.process(ar);
                }
            });
        }
        #endregion
        #region delay
        else if (vars[0].Equals("delay"))
        {
            LogicItem[] ar = genblock(vars[2]);
            // Unlike fadein, the delay is parsed once here; the block runs from the runIn callback
            // after f.
            float f = UTILS.atof(vars[1]);
            def(delegate
            {
                SceneUtils.instance.runIn(f, delegate
                {
                    LogicItem.process(ar);
                });
            });
        }
        #endregion
        #region spanto spanat
        else if (vars[0].Equals("spanto"))
        {
            // The target's position is captured at parse time, so later moves of that object are
            // not followed. GameObject.Find must find it then, or the .transform access throws.
            Vector3 v = GameObject.Find(vars[1]).transform.position;
            def(delegate
            {
                Controller.teleport(v);
            });
        }
        else if (vars[0].Equals("spanat"))
        {
            // spanat keeps the Transform itself and passes it to teleport at run time.
            Transform v = GameObject.Find(vars[1]).transform;
            def(delegate
            {
                Controller.teleport(v);
            });
        }
        #endregion
        #region fab

        else if (vars[0].Equals("fab"))
        {
            // Boolean tokens go through UTILS.atob once, at parse time.
            bool b = UTILS.atob(vars[1]);

            def(
              delegate
              {
                  FastAccessBarControl.setReady(b);
              }
              );
        }
        #endregion
        #region lock
        else if (vars[0].Equals("lock"))
        {
            bool b = UTILS.atob(vars[1]);
            def(
              delegate
              {
                  Controller.lockAvatar(b);
              }
              );
        }
        #endregion
        #region gf*
        else if (vars[0].Equals("manage"))
        {
            // manage sets __command itself, and only for the ready subcommand.
            manage(vars);
        }
        else if (vars[0].Equals("dec"))
        {
            def(
             delegate
             {
                 GameState.decr(vars[1]);
             }
             );
        }
        else if (vars[0].Equals("inc"))
        {
            def(
            delegate
            {
                GameState.incr(vars[1]);
            }
            );
        }
        else if (vars[0].Equals("reset"))
        {
            def(
            delegate
            {
                GameState.reset(vars[1]);
            }
            );
        }
        else if (vars[0].Equals("vibrate"))
        {
            def(
            delegate
            {
                APIGateway.UnityVibrate();
            }
            );
        }
        else if (vars[0].Equals("random"))
        {
            def(
            delegate
            {
                GameState.random(vars[1],vars[2]);
            }
            );
        }

        #endregion

        // route rest to :
        else if (vars[0].StartsWith("%") || vars[0].StartsWith("@"))
        {
            
            // Only the first token is routed: route runs a % sequence inline or sends an @ dialog.
            def(delegate
            {
                route(vars[0]);
            });
        }

        // Catches any line no branch accepted, including an empty block entry such as {} and a bad
        // manage subcommand, which has already warned above. Such a line is reported here and
        // stays a no-op.
        if (__command == null)
        {
            Debug.LogWarningFormat("{0}:{1}:{2}:unknown command: {4}\n{3}", __src_file, __src_iline, __src_line, __id, vars[0]);
        }
    }

    private void manage(string[] vars)
    {
        // Form: manage <object id> ready <bool>. The object is looked up with
        // InteractiveObject.getIo at run time, so it need not exist at parse time.
        if ("ready".Equals(vars[2]))
        {
            bool b = UTILS.atob(vars[3]);
            def(
               delegate
               {
                   manageready(vars[1], b);
               }
               );
        }
        else
        {
            Debug.LogWarningFormat("{0}:{1}:{2}:unknown manage command: {4}\n{3}", __src_file, __src_iline, __src_line, __id, vars[2]);
        }
    }

    private void manageready(string id, bool b)
    {
        InteractiveObject io = manageget(id);
        if (io != null)
        {
            io.setReady(b);
        }
    }

    private InteractiveObject manageget(string id)
    {
        InteractiveObject io = InteractiveObject.getIo(id);
        if (io == null)
        {
            Debug.LogWarningFormat("{0}:{1}:{2}:unknown object: {4}\n{3}", __src_file, __src_iline, __src_line, __id, id);
        }
        return io;
    }

    private LogicItem[] genblock(string inblock)
    {
        // Only a leading { triggers stripping, and an unclosed block is logged but still loses its
        // last character. Without braces the token is split on ; as it stands, so %a;%b yields two
        // routed items.
        if (inblock.StartsWith("{"))
        {
            if (!inblock.EndsWith("}"))
            {
                Debug.LogErrorFormat("{0}:{1}:{2}:block not closed: {4}\n{3}", __src_file, __src_iline, __src_line, __id, inblock);
            }
            inblock = inblock.Substring(1, inblock.Length - 2).Replace('^', ' ');
        }

        string[] spl = inblock.Split(SPLIT_SC, StringSplitOptions.None);

        LogicItem[] lis = new LogicItem[spl.Length];

        for (int i = 0; i < spl.Length; i++)
        {
            // Each piece is trimmed and parsed immediately as a child item.
            lis[i] = new LogicItem(this, i.ToString(), spl[i].Trim());
        }

        return lis;
    }

    private void route(string id)
    {
        id = id.Trim();
        if (id.StartsWith("%"))
        {
            // Runs the named sequence synchronously inside the current process call; an unknown id
            // gives null and does nothing.
            process(at(id));
        }
        else if (id.StartsWith("@"))
        {
            // The sendDialog result is ignored, so a dialog sent while another plays is dropped
            // with only DialogControl's warning.
            DialogControl.sendDialog(new Dialog(SentenceGeneric.at(id),id));
        }
        else
        {
            Debug.LogWarningFormat("{0}:{1}:{2}:unknown command: {4}\n{3}", __src_file, __src_iline, __src_line, __id, id);
        }
    }

    private void jump_do_not_use(string id)
    {
        id = id.Trim();
        if (id.StartsWith("%"))
        {
            process(at(id));
        }
        else if (id.StartsWith("@"))
        {
            DialogControl.sendDialog(new Dialog(SentenceGeneric.at(id)));
        }
        else if (id.StartsWith("{"))
        {
            if (!id.EndsWith("}"))
            {
                Debug.LogErrorFormat("{0}:{1}:{2}:{3}:block not closed: {4}", __src_file, __src_iline, __src_line, __id, id);

            }
            process(genblock(id.Substring(1, id.Length - 2).Replace('^', ' ')));
        }
        else
        {
            Debug.LogWarningFormat("{0}:{1}:{2}:{3}:unknown identifier: {4}", __src_file, __src_iline, __src_line, __id, id);
        }
    }

}
