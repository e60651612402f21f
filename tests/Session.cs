// Test helper: one start of the game, as play/ runs it, in an assembly context of its own, so that
// every static of the game and the stand-ins starts fresh.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using System.Text;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

sealed class Session
{
    sealed class Fresh : AssemblyLoadContext
    {
        public Fresh() : base(true) { }

        protected override Assembly Load(AssemblyName name)
        {
            string path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
            return name.Name == "Game" || name.Name == "Stubs" || name.Name == "Play" ? LoadFromAssemblyPath(path) : null;
        }
    }

    readonly Fresh context = new Fresh();
    readonly object game;
    readonly MethodInfo run;
    readonly StringBuilder log = new StringBuilder();

    public Session(string prefsPath = null)
    {
        Type type = context.LoadFromAssemblyName(new AssemblyName("Play")).GetType("Game");
        game = Activator.CreateInstance(type, prefsPath, 0, (Action<string>)(line => log.AppendLine(line)));
        run = type.GetMethod("Run");
    }

    public static string Prefs(params string[] pairs)
    {
        string path = Path.GetTempFileName();
        StringBuilder text = new StringBuilder();
        for (int i = 0; i < pairs.Length; i += 2) text.Append(pairs[i]).Append('\t').Append(pairs[i + 1]).Append('\n');
        File.WriteAllText(path, text.ToString());
        return path;
    }

    // Runs the commands; returns what they printed.
    public string Do(params string[] lines)
    {
        int start = log.Length;
        foreach (string line in lines) run.Invoke(game, new object[] { line });
        return log.ToString(start, log.Length - start);
    }

    // Runs "show" and returns the screen.
    public string Screen() { return Do("show"); }

    Type Find(string typeName)
    {
        foreach (Assembly a in context.Assemblies)
        {
            Type t = a.GetType(typeName);
            if (t != null) return t;
        }
        throw new ArgumentException(typeName);
    }

    // A static property or field of the game or a stand-in.
    public object Get(string typeName, string member)
    {
        Type t = Find(typeName);
        PropertyInfo p = t.GetProperty(member, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        return p != null ? p.GetValue(null) : t.GetField(member, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(null);
    }

    public object Call(string typeName, string method, params object[] args) { return Find(typeName).GetMethod(method).Invoke(null, args); }

    // The active objects of that name in the scene.
    public List<dynamic> Objects(string name)
    {
        List<dynamic> found = new List<dynamic>();
        foreach (dynamic go in (IEnumerable)Get("UnityEngine.Host", "Objects"))
            if (go.name == name && go.activeInHierarchy) found.Add(go);
        return found;
    }

    public int Pref(string key, int defaultValue = 0) { return (int)Find("UnityEngine.PlayerPrefs").GetMethod("GetInt", new[] { typeof(string), typeof(int) }).Invoke(null, new object[] { key, defaultValue }); }
}
