/*
 * Gives each test a fresh game run inside one test process: the static constructor snapshots every
 * writable static field of the game assemblies once, and each fixture constructor restores them,
 * sets LANG, sends the console to a buffer and starts the host. Tests then drive the game through
 * text commands with Run and read results with the find helpers and Output; Dispose puts the real
 * console back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the host afresh, as a new run of the program: every static of the game, the
// stand-ins and the host goes back to its first value, with LANG set to the device language.
public abstract class HostTest : IDisposable {
    static readonly List<KeyValuePair<FieldInfo, object>> firstValues = new List<KeyValuePair<FieldInfo, object>>();
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    static HostTest() {
        // Open generic types are skipped because their statics cannot be read; const and readonly
        // fields are left out since they cannot change.
        foreach (Type type in new[] { typeof(Engine), typeof(GameManager), typeof(GameHost) }.SelectMany(t => t.Assembly.GetTypes()))
            if (!type.ContainsGenericParameters)
                foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsLiteral && !f.IsInitOnly) firstValues.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
    }

    protected HostTest() : this("en_US.UTF-8") { }

    protected HostTest(string lang) {
        // Mutable objects are replaced: a non-empty collection is copied through its collection
        // constructor, anything else gets a new default instance, while nulls, values, strings,
        // arrays and delegates are set back as recorded.
        foreach (KeyValuePair<FieldInfo, object> first in firstValues) {
            object v = first.Value;
            if (v != null && !(v is ValueType) && !(v is string) && !(v is Array) && !(v is Delegate))
                v = v is ICollection c && c.Count > 0 ? Activator.CreateInstance(v.GetType(), v) : Activator.CreateInstance(v.GetType(), true);
            first.Key.SetValue(null, v);
        }
        Environment.SetEnvironmentVariable("LANG", lang);
        Console.SetOut(output);
        GameHost.Start();
    }

    public void Dispose() { Console.SetOut(console); }

    protected string Output { get { return output.ToString(); } }

    protected void Run(params string[] lines) {
        foreach (string line in lines) GameHost.Execute(line);
    }

    protected static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    protected static string Text(string name) { return Find<UnityEngine.UI.Text>(name).text; }

    protected static bool Shown(string name) { return GameObject.Find(name) != null; }
}
