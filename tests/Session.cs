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
    int read;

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

    // Runs the commands; returns what was printed since the last Do, calls made in between included.
    public string Do(params string[] lines)
    {
        foreach (string line in lines) run.Invoke(game, new object[] { line });
        string printed = log.ToString(read, log.Length - read);
        read = log.Length;
        return printed;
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

    // A new object of that name with the component on it, as a scene would hold it.
    public dynamic Add(string name, string component)
    {
        dynamic go = Activator.CreateInstance(Find("UnityEngine.GameObject"), name);
        return go.AddComponent(Find(component));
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
