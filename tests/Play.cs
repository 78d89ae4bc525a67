// Test helper: runs the example's scene from typed commands in a fresh load context (fresh statics, as a new play in Unity) and returns what it printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play
{
    private sealed class SceneContext : AssemblyLoadContext
    {
        public SceneContext() : base(isCollectible: true) { }

        protected override Assembly Load(AssemblyName name)
        {
            var path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
            return name.Name == "UnityEngine" || name.Name == "Assembly-CSharp" || name.Name == "Example" ? LoadFromAssemblyPath(path) : null;
        }
    }

    public string DataPath { get; } = Directory.CreateTempSubdirectory("play").FullName;
    public string Output { get; private set; } = "";
    private Assembly engine, scripts;
    public Assembly Engine { get { return engine; } }
    public Assembly Scripts { get { return scripts; } }

    // Runs the commands in a new context; `setup` gets the context's engine and scripts assemblies before the scene loads.
    public Play Run(string commands, Action<Assembly, Assembly> setup = null)
    {
        var context = new SceneContext();
        var example = context.LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, "Example.dll"));
        engine = context.LoadFromAssemblyName(new AssemblyName("UnityEngine"));
        scripts = context.LoadFromAssemblyName(new AssemblyName("Assembly-CSharp"));
        setup?.Invoke(engine, scripts);
        var run = example.GetTypes().Select(t => t.GetMethod("Run", new[] { typeof(TextReader) })).First(m => m != null && m.IsStatic);
        var output = new StringWriter();
        var console = Console.Out;
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
        Console.SetOut(output);
        try { run.Invoke(null, new object[] { new StringReader(commands) }); }
        finally { Console.SetOut(console); }
        Output = output.ToString();
        return this;
    }

    public static Play Fresh(string commands, Action<Assembly, Assembly> setup = null) { return new Play().Run(commands, setup); }

    public void Has(string text) { Assert.Contains(text, Output); }
    public void Lacks(string text) { Assert.DoesNotContain(text, Output); }

    // A static member of a script or stand-in type in this play's context, read or set by reflection.
    public object Static(string type, string member, object value = null)
    {
        var t = scripts.GetType(type) ?? engine.GetType(type);
        var flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        var field = t.GetField(member, flags);
        if (value != null) { field.SetValue(null, value); return value; }
        return field != null ? field.GetValue(null) : t.GetProperty(member, flags).GetValue(null);
    }

    // Calls a static method of a script or stand-in type in this play's context.
    public object Call(string type, string method, params object[] args)
    {
        var t = scripts.GetType(type) ?? engine.GetType(type);
        var m = t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).First(x => x.Name == method && x.GetParameters().Length == args.Length);
        return m.Invoke(null, args);
    }

    // The first component of that script or stand-in type in the scene that the last run left, active or not.
    public object Find(string type)
    {
        var t = scripts.GetType(type) ?? engine.GetType(type);
        return Tools.Objects(this).Select(o => (object)o.GetComponent(t)).FirstOrDefault(c => c != null);
    }
}

// Helpers that the test classes share.
public static class Tools
{
    public static string Rep(string s, int n) { return string.Concat(Enumerable.Repeat(s, n)); }
    public static string Basket(int n) { return Rep("basket\n", n); }
    // A click on one of the test panel's buttons.
    public static string Panel(string button) { return "click Test\nclick " + button + "\nclick TestBack\n"; }
    public static void In(string text, params string[] parts) { foreach (string part in parts) Assert.Contains(part, text); }
    public static void Out(string text, params string[] parts) { foreach (string part in parts) Assert.DoesNotContain(part, text); }

    // A setup that seeds the engine stand-in's randomness, so hoops, coins, spins and gifts repeat.
    public static Action<Assembly, Assembly> Seed(int seed)
    {
        return (engine, _) => engine.GetType("UnityEngine.Random").GetField("random", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new System.Random(seed));
    }

    // The scene's objects, and one by name, in the last run's context.
    public static IEnumerable<dynamic> Objects(Play p) { return ((IEnumerable)p.Engine.GetType("UnityEngine.Host").GetProperty("AllGameObjects").GetValue(null)).Cast<dynamic>(); }
    public static dynamic Obj(Play p, string name) { return Objects(p).First(o => o.name == name); }

    // What the action printed to the console.
    public static string Printed(Action act)
    {
        var log = new StringWriter();
        var console = Console.Out;
        Console.SetOut(log);
        try { act(); } finally { Console.SetOut(console); }
        return log.ToString();
    }

    // A run's output cut after each `show` (the last part: what came after the last show).
    public static string[] Parts(string output) { return Regex.Split(output, @"(?<=\nconfetti: \w+\n)"); }

    // The number printed after the label, e.g. Num(part, "countdown: ").
    public static float Num(string text, string label)
    {
        return float.Parse(Regex.Match(text, Regex.Escape(label) + @"(-?\d+(\.\d+)?)").Groups[1].Value, CultureInfo.InvariantCulture);
    }

    public static object Generic(Type t, string method, Type arg, params object[] args)
    {
        return t.GetMethods().First(m => m.Name == method && m.GetParameters().Length == args.Length).MakeGenericMethod(arg).Invoke(null, args);
    }
}
