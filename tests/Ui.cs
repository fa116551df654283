using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the user. Each tick of a timer made on the test's thread looks at the top window: a
/// message box keeps its text in Messages and is answered by the next "Yes"/"No" of the script
/// (else OK), a file dialog takes the next file name of the script or "Cancel", and any other window runs
/// the next step of the script made for its type.
/// </summary>
sealed class Ui : IDisposable
{
    public readonly List<string> Messages = new List<string>();
    readonly Queue<object> script = new Queue<object>();
    readonly Timer timer = new Timer { Interval = 30 };
    readonly DateTime deadline = DateTime.Now.AddSeconds(30);

    public Ui(params string[] answers)
    {
        foreach (var a in answers) script.Enqueue(a);
        timer.Tick += Tick;
        timer.Start();
    }

    public Ui Then<T>(Action<T> step) where T : Form
    {
        script.Enqueue(new KeyValuePair<Type, Action<Form>>(typeof(T), f => step((T)f)));
        return this;
    }

    public Ui Answer(string answer) { script.Enqueue(answer); return this; }

    Exception error;

    /// <summary>Ends the script; a step that failed fails the test here.</summary>
    public void Dispose()
    {
        timer.Dispose();
        if (error != null) throw new Exception("step failed", error);
    }

    void Tick(object sender, EventArgs e)
    {
        if (Application.OpenForms.Count == 0) return;
        var top = Application.OpenForms[Application.OpenForms.Count - 1];
        var next = script.Count > 0 ? script.Peek() : null;
        var kind = top.GetType().Name;
        if (DateTime.Now > deadline) top.Close(); // a window the script did not expect: the test fails, not hangs
        if (kind == "MessageBoxForm")
        {
            Messages.Add((string)Field(top, "msgbox_text"));
            var answer = "OK";
            if ("Yes".Equals(next) || "No".Equals(next)) answer = (string)script.Dequeue();
            Click(top, answer);
        }
        else if (kind == "DialogForm" && "Cancel".Equals(next))
        {
            script.Dequeue();
            top.BeginInvoke((Action)(() => Click(top, "Cancel")));
        }
        else if (kind == "DialogForm" && next is string)
        {
            var box = Controls(top).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && !c.Text.Contains("*."));
            box.Text = (string)script.Dequeue();
            var button = Controls(top).OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save");
            top.BeginInvoke((Action)button.PerformClick); // Open may show a message box of its own
        }
        else if (next is KeyValuePair<Type, Action<Form>> step && step.Key.IsInstanceOfType(top))
        {
            script.Dequeue();
            top.BeginInvoke((Action)(() =>
            {
                try { step.Value(top); }
                catch (Exception ex) { error = error ?? ex; top.Close(); }
            }));
        }
    }

    public static IEnumerable<Control> Controls(Control c) =>
        c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Controls(x)));

    public static Control Find(Form f, string name) => f.Controls.Find(name, true)[0];

    public static void Click(Form f, string text) =>
        Controls(f).OfType<Button>().First(b => b.Text == text || b.Name == text).PerformClick();

    const BindingFlags All = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

    public static object Field(object o, string name) => o.GetType().GetField(name, All).GetValue(o);

    public static object Call(object o, string name) => o.GetType().GetMethod(name, All).Invoke(o, new object[] { null, EventArgs.Empty });

    /// <summary>Runs a program's Main as its exe starts it.</summary>
    public static void Main(string type, params string[] args)
    {
        var main = Type.GetType(type, true).GetMethod("Main", All);
        main.Invoke(null, main.GetParameters().Length == 0 ? null : new object[] { args });
        Application.DoEvents(); // takes the quit message that Application.Exit leaves for the next dialog
    }
}

/// <summary>A fresh working folder for each test, removed after it.</summary>
public abstract class InFolder : IDisposable
{
    protected readonly string Dir = Path.Combine(Path.GetTempPath(), "tv" + Guid.NewGuid().ToString("N"));
    readonly string old = Directory.GetCurrentDirectory();

    protected InFolder()
    {
        Directory.CreateDirectory(Dir);
        // Mono's file dialog reopens its last folder (~/.mono/mwf_config) and refuses any name while
        // that folder, at times the Desktop, is missing.
        Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
        Directory.SetCurrentDirectory(Dir);
    }

    protected void Write(string file, params string[] lines)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(Dir, file)));
        File.WriteAllLines(Path.Combine(Dir, file), lines);
    }

    public void Dispose()
    {
        Directory.SetCurrentDirectory(old);
        Directory.Delete(Dir, true);
    }
}
