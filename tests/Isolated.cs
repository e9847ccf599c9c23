// Runs each test body in a fresh load context. The game keeps its state in statics, as Unity
// games do, so every launch gets its own copy of the game, the engine stand-in and the example.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Isolated
{
    private static readonly string[] Own = { "Stubs", "Game", "Example", "Tests" };

    private sealed class Context : AssemblyLoadContext
    {
        public Context() : base(true) { }

        protected override Assembly Load(AssemblyName name)
        {
            if (Array.IndexOf(Own, name.Name) < 0) return null;
            return LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll"));
        }
    }

    /// <summary>
    /// Runs each launch, a lambda that captures nothing, in its own copy of the game; the launches
    /// share one prefs file, so a later one starts from the settings an earlier one saved.
    /// </summary>
    public static void Run(params Action[] launches)
    {
        string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
        Environment.SetEnvironmentVariable("GAME_PREFS", prefs);
        TextWriter console = Console.Out;
        try
        {
            foreach (Action launch in launches) Launch(launch);
        }
        finally
        {
            Console.SetOut(console);
            File.Delete(prefs);
        }
    }

    private static void Launch(Action body)
    {
        Context ctx = new Context();
        try
        {
            Assembly tests = ctx.LoadFromAssemblyName(typeof(Isolated).Assembly.GetName());
            MethodBase m = tests.ManifestModule.ResolveMethod(body.Method.MetadataToken);
            m.Invoke(m.IsStatic ? null : RuntimeHelpers.GetUninitializedObject(m.DeclaringType), null);
            tests.GetType("Play").GetMethod("NoScriptFailed").Invoke(null, null);
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
        finally
        {
            ctx.Unload();
        }
    }
}
