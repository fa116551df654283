/*
 * Tests the vocabulary quiz by running TestVocab's Main in-process, with Ui steps on the quiz
 * window Form1 and then on the configuration window ConfigTest.Form1 that the program shows after
 * the quiz ends. Form1 and ProgConf keep their state in static fields, so Reset rewrites
 * config.cfg and restores those fields and timers before every run, including a second run within
 * one test. The tests cover loading a list with its "###time,N" header and corrupt lines, showing
 * and walking through words, the critical list, progress files, editing, timed auto-advance and a
 * dictionary lookup against a local stub site.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Test;
using Xunit;

public class QuizTests : InFolder
{
    /// <summary>
    /// Each entry is a word and its translation separated by a comma, the format the quiz reads.
    /// </summary>
    static readonly string[] Words = { "猫,chat", "犬,chien", "鳥,oiseau" };

    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts from this reset.
    /// </summary>
    public QuizTests() { Reset("liste.txt"); }

    /// <summary>What one run of TestVocab.exe starts with: its config.cfg, and Form1's and ProgConf's static fields.</summary>
    void Reset(string list)
    {
        // The quiz reads list through InputFile and appends saved words to critique.txt through
        // OutputFile.
        Write("config.cfg", "langue1=Japonais", "langue2=Francais", "InputFile=" + list, "OutputFile=critique.txt");
        // A timer left by an earlier run would keep its handlers and could still tick into a
        // closed window, so each one is disposed and replaced with a fresh one.
        foreach (var name in new[] { "timerClock", "timerLabel", "timerDefilement" })
        {
            // Both public and non-public flags are passed, so the lookup works whatever the
            // field's access.
            var field = typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static);
            ((Timer)field.GetValue(null)).Dispose();
            field.SetValue(null, new Timer());
        }
        Form1.currentVocab = -1; Form1.history = 0; Form1.edition = 0; Form1.mode = "jp"; Form1.lastState = "Hidden";
        Form1.isDefilement = false; Form1.vocabALOld = new ArrayList(); ProgConf.seconds = 0;
    }

    static string Text(Form f, string name) => Ui.Find(f, name).Text;

    /// <summary>Runs TestVocab.exe's Main; the quiz's steps, then the configuration window is closed.</summary>
    static List<string> Run(Ui ui, bool quiz = true)
    {
        // By default the quiz window is closed right after the test's own steps, then the
        // configuration window that follows it; tests that close these themselves pass false.
        if (quiz) ui.Then<Form1>(f => f.Close()).Then<ConfigTest.Form1>(f => f.Close());
        using (ui) Ui.Main("Test.Program, TestVocab");
        return ui.Messages;
    }

    [Fact]
    public void StartLoadsTheListAndResumesTheClock()
    {
        // A header of 125 seconds should be shown as 02:05.
        Write("liste.txt", new[] { "###time,125" }.Concat(Words).ToArray());
        string[] seen = null;
        var messages = Run(new Ui().Then<Form1>(f => seen = new[] { Text(f, "labelWordsLeft"), Text(f, "labelTimer"), Text(f, "textBoxJp") }));
        Assert.Equal("3　Mots chargés", messages[0]);
        Assert.Equal("Mots restants : 3", seen[0]);
        Assert.Equal("Temps : 02:05", seen[1]);
        // A comma is appended to both sides so that the shown word must equal a whole first field.
        Assert.Contains(seen[2] + "," , Words.Select(w => w.Split(',')[0] + ","));
    }

    [Fact]
    public void CorruptListLoadsTheGoodLinesOnYesAndEndsOnNo()
    {
        // Two of the four lines are rejected, one with no comma and one with an empty translation,
        // leaving 2 words.
        Write("liste.txt", "猫,chat", "mauvaise", "犬,", "鳥,oiseau");
        string left = null;
        var messages = Run(new Ui("Yes").Then<Form1>(f => left = Text(f, "labelWordsLeft")));
        Assert.StartsWith("Fichier d'entrée corrompue a la ligne : 1.", messages[0]);
        Assert.Equal("2　Mots chargés", messages[1]);
        Assert.Equal("Mots restants : 2", left);

        Reset("liste.txt");
        // On No the program ends before any window opens, so the step never runs and left keeps
        // its earlier value.
        messages = Run(new Ui("No").Then<Form1>(f => left = "ouvert"), false);
        Assert.Single(messages);
        Assert.Equal("Mots restants : 2", left);
    }

    [Fact]
    public void QuizShowsEachWordOnceThenCongratulatesAndOpensTheConfiguration()
    {
        Write("liste.txt", Words);
        var seen = new List<string>();
        var ui = new Ui();
        // Each pass checks the translation is hidden, reveals it with Voir, records the counter
        // and the pair, then moves on with Suivant.
        for (int i = 0; i < 3; i++)
            ui.Then<Form1>(f =>
            {
                Assert.False(Ui.Find(f, "textBoxFr").Visible);
                Ui.Click(f, "Voir");
                Assert.True(Ui.Find(f, "textBoxFr").Visible);
                seen.Add(Text(f, "labelWordsLeft") + " " + Pair(f));
            }).Then<Form1>(f => Ui.Click(f, "Suivant"));
        bool configuration = false;
        ui.Then<ConfigTest.Form1>(f => { configuration = true; f.Close(); });
        var messages = Run(ui, false);
        // 17 is the length of "Mots restants : N", and the pair starts after the following space
        // at 18.
        Assert.Equal(new[] { "Mots restants : 3", "Mots restants : 2", "Mots restants : 1" }, seen.Select(s => s.Substring(0, 17)));
        // Words come in random order, so both sides are sorted before comparing.
        Assert.Equal(Words.OrderBy(w => w), seen.Select(s => s.Substring(18)).OrderBy(w => w));
        Assert.StartsWith("Félicitation, vous avez fini la liste de vocabulaire de 3 mots", messages[1]);
        Assert.True(configuration);
    }

    [Fact]
    public void MissingListStartsTheConfiguration()
    {
        var bin = AppDomain.CurrentDomain.BaseDirectory;
        // The program is expected to start Configure TestVocab.exe as a separate process, so the
        // exe and the System assemblies are put in the working folder.
        foreach (var file in Directory.GetFiles(bin, "System.*.dll").Concat(new[] { Path.Combine(bin, "Configure TestVocab.exe") }))
            File.Copy(file, Path.Combine(Dir, Path.GetFileName(file)));
        var messages = Run(new Ui(), false);
        Assert.Equal(new[] { "Liste de vocabulaire non présente a l'emplacement : liste.txt" }, messages);
        // Processes are matched by their /proc command line, so this check works only where /proc
        // exists.
        var started = Process.GetProcesses().Where(p => Command(p).Contains("Configure TestVocab.exe")).ToList();
        // The wait shows the started process keeps running; it is killed so it does not outlive
        // the test.
        System.Threading.Thread.Sleep(1000);
        Assert.Single(started);
        Assert.False(started[0].HasExited);
        started[0].Kill();
    }

    static string Command(Process p)
    {
        // Any process whose cmdline cannot be read counts as not matching.
        try { return File.ReadAllText("/proc/" + p.Id + "/cmdline"); }
        catch (IOException) { return ""; }
    }

    static string Pair(Form f) => Text(f, "textBoxJp") + "," + Text(f, "textBoxFr");

    [Fact]
    public void ChangingDirectionAsksTheOtherSide()
    {
        Write("liste.txt", Words);
        var seen = new List<object>();
        Run(new Ui().Then<Form1>(f =>
        {
            Ui.Click(f, "Changer de sens");
            // After the switch the label names the other side, the Japanese box is hidden and the
            // French box shown.
            seen.AddRange(new object[] { Text(f, "labelMode"), Ui.Find(f, "textBoxJp").Visible, Ui.Find(f, "textBoxFr").Visible });
            Ui.Click(f, "Voir");
            seen.AddRange(new object[] { Ui.Find(f, "textBoxJp").Visible, Pair(f) });
        }));
        Assert.Equal(new object[] { "Mode actuel : Francais", false, true, true }, seen.Take(4));
        Assert.Contains(seen[4], Words);
    }

    [Fact]
    public void PreviousAndForwardWalkThroughTheShownWords()
    {
        Write("liste.txt", Words);
        var seen = new List<string>();
        Run(new Ui().Then<Form1>(f =>
        {
            foreach (var button in new[] { "Voir", "Suivant", "Voir", "Précédent", "Précédent", "Suivant" })
            {
                // Voir reveals the first word, Suivant and Voir show the second, the first
                // Précédent returns to the first word, a second Précédent stays there, and Suivant
                // comes back to the second.
                Ui.Click(f, button);
                seen.Add(Pair(f));
            }
        }));
        Assert.Equal(new[] { seen[0], seen[2], seen[2], seen[0], seen[0], seen[2] }, seen);
        // Two different words ensure the sequence really moved.
        Assert.NotEqual(seen[0], seen[2]);
    }

    [Fact]
    public void SaveAppendsToANewCriticalListAndAsksBeforeADuplicate()
    {
        Write("liste.txt", Words);
        string word = null;
        // "Enregitrer" is the button's text as the form spells it. The first save appends the
        // word, the second is confirmed with Yes and appends it again, and the third is refused
        // with No.
        var messages = Run(new Ui().Then<Form1>(f => { Ui.Click(f, "Voir"); word = Pair(f); Ui.Click(f, "Enregitrer"); })
            .Then<Form1>(f => Ui.Click(f, "Enregitrer")).Answer("Yes")
            .Then<Form1>(f => Ui.Click(f, "Enregitrer")).Answer("No"));
        Assert.Equal(new[] { word, word }, File.ReadAllLines("critique.txt"));
        // Both the second and third saves ask about the duplicate.
        Assert.Equal(2, messages.Count(m => m.StartsWith("Le mot est déjà présent dans la liste critique")));
    }

    [Fact]
    public void ProgressFileHoldsTheTimeAndTheWordsLeftAndLoadsAgain()
    {
        Write("liste.txt", new[] { "###time,60" }.Concat(Words).ToArray());
        string first = null;
        // One word is seen and passed before the progress is saved to the answered file name.
        Run(new Ui().Then<Form1>(f => { Ui.Click(f, "Voir"); first = Pair(f); Ui.Click(f, "Suivant"); Ui.Click(f, "Enregistrer progression"); })
            .Answer(Path.Combine(Dir, "progression.txt")));
        var saved = File.ReadAllLines("progression.txt");
        // The saved time starts at 60 seconds plus the run's elapsed time, which is expected to
        // stay under 70.
        Assert.Matches("^###time,6[0-9]$", saved[0]);
        Assert.Equal(Words.Where(w => w != first).OrderBy(w => w), saved.Skip(1).OrderBy(w => w));

        Reset("progression.txt");
        string left = null;
        var messages = Run(new Ui().Then<Form1>(f => left = Text(f, "labelWordsLeft") + " " + Text(f, "labelTimer")));
        Assert.Equal("2　Mots chargés", messages[0]);
        // For example, a saved "###time,63" becomes "01:03" through this replacement.
        Assert.Equal("Mots restants : 2 Temps : " + saved[0].Replace("###time,6", "01:0"), left);
    }

    [Fact]
    public void EditedWordIsWrittenBackAtItsLineAndStaysShown()
    {
        Write("liste.txt", new[] { "###time,60" }.Concat(Words).ToArray());
        string shown = null, after = null;
        Run(new Ui().Then<Form1>(f =>
        {
            shown = Text(f, "textBoxJp");
            Ui.Click(f, "Editer");
            Ui.Find(f, "textBoxJp").Text = "corrigé";
            Ui.Click(f, "buttonSaveJpText");
            Ui.Click(f, "Quit Edition");
            // Typing outside edit mode is undone, so the box keeps showing the edited word.
            Ui.Find(f, "textBoxJp").Text = "tapé"; // outside edit mode, the box takes back the shown word
            after = Text(f, "textBoxJp");
        }));
        // The list is rewritten with its header, and only the edited word's line changes to
        // "corrigé," plus its translation.
        Assert.Equal(new[] { "###time,60" }.Concat(Words.Select(w => w.StartsWith(shown + ",") ? "corrigé," + w.Split(',')[1] : w)), File.ReadAllLines("liste.txt"));
        Assert.Equal("corrigé", after);
    }

    [Fact]
    public void AutoAdvanceShowsThenAdvancesAndTheSliderSetsItsSpeed()
    {
        Write("liste.txt", Words);
        var seen = new List<string>();
        // The state joins whether the translation is visible, the view button's text and the
        // words-left label.
        Func<Form, string> state = f => Ui.Find(f, "textBoxFr").Visible + " " + Text(f, "buttonView") + " " + Text(f, "labelWordsLeft");
        Run(new Ui().Then<Form1>(f =>
        {
            Ui.Click(f, "Activer");
            seen.Add(Form1.timerDefilement.Enabled + " " + Text(f, "buttonActiveDefilement"));
            // Ticks are fired by hand: the first reveals the translation and turns the view button
            // into Suivant, and the second moves on, hiding it again with 2 words left.
            f.timerDefilementProcessor(Form1.timerDefilement, EventArgs.Empty);
            seen.Add(state(f));
            f.timerDefilementProcessor(Form1.timerDefilement, EventArgs.Empty);
            seen.Add(state(f));
            ((TrackBar)Ui.Find(f, "trackBarDefilement")).Value = 40;
            Ui.Call(f, "trackBarDefilement_Scroll");
            seen.Add(Form1.timerDefilement.Interval + " " + Form1.timerDefilement.Enabled);
            Ui.Click(f, "Desactiver");
            seen.Add(Form1.timerDefilement.Enabled + " " + Text(f, "buttonActiveDefilement"));
            Ui.Click(f, "Activer");
            f.Close(); // closed while advancing: no tick may reach the closed quiz
        }).Then<ConfigTest.Form1>(WaitAndClose), false);
        Assert.Equal(new[] { "True Desactiver", "True Suivant Mots restants : 3", "False Voir Mots restants : 2", "583 True", "False Activer" }, seen);
    }

    [Fact]
    public void AutoAdvanceRunsAOneWordListToItsEndAndStops()
    {
        Write("liste.txt", "猫,chat");
        string shown = null;
        var ui = new Ui().Then<Form1>(f =>
        {
            Ui.Click(f, "Activer");
            ((TrackBar)Ui.Find(f, "trackBarDefilement")).Value = 40;
            Ui.Call(f, "trackBarDefilement_Scroll");
            // The extra handler records only the first tick, because ?? keeps the first value it
            // stores.
            Form1.timerDefilement.Tick += (s, e) => shown = shown ?? Ui.Find(f, "textBoxFr").Visible + " " + Pair(f);
        }).Then<ConfigTest.Form1>(WaitAndClose);
        var messages = Run(ui, false);
        // The first tick reveals the only word; a later tick finishes the list, giving the load
        // message and the congratulation.
        Assert.Equal("True 猫,chat", shown);
        Assert.Equal(2, messages.Count);
        Assert.StartsWith("Félicitation, vous avez fini la liste de vocabulaire de 1 mots", messages[1]);
    }

    static void WaitAndClose(Form f)
    {
        var end = DateTime.Now.AddSeconds(1.5); // longer than one tick of the auto-advance
        // DoEvents pumps the message loop, so Windows Forms timers can tick on this thread during
        // the wait.
        while (DateTime.Now < end) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
        f.Close();
    }

    [Fact]
    public void DictionaryButtonOpensThePageOfAWordTheSiteKnows()
    {
        var stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs"));
        // entry is the 1-based line of 鳥 in the stub's word list, or 0 when it is absent.
        int entry = Array.FindIndex(File.ReadAllLines(Path.Combine(stubs, "mots.txt")), l => l.StartsWith("鳥;")) + 1;
        // A shell script sits at a path under the working folder that mirrors the page address;
        // when run it appends its own file name to navigateur.txt, which shows which page was
        // opened.
        var browser = Path.Combine(Dir, "http:/www.dictionnaire-japonais.com/vocabulaire_" + entry + ".html");
        Directory.CreateDirectory(Path.GetDirectoryName(browser));
        File.WriteAllText(browser, "#!/bin/sh\nbasename \"$0\" >> '" + Dir + "/navigateur.txt'\n");
        Process.Start("chmod", "+x '" + browser + "'").WaitForExit();
        // Binding to port 0 gets a free port, which is released again for the stub site to take.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        var site = Process.Start("python3", "'" + stubs + "/dictionnaire_japonais.py' " + port);
        var proxy = WebRequest.DefaultWebProxy;
        try
        {
            // Every WebRequest now goes through the stub, which answers for the dictionary site.
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", port);
            // Waits up to ten seconds for the stub to accept connections.
            for (int i = 0; i < 100 && !Listening(port); i++) System.Threading.Thread.Sleep(100);
            Write("liste.txt", "鳥,oiseau", "象,éléphant");
            // Three lookups: the first word, the second word after Voir and Suivant, and finally
            // one through an unreachable proxy on port 1.
            var messages = Run(new Ui().Then<Form1>(f => Ui.Call(f, "buttonOpenDicoClick"))
                .Then<Form1>(f => { Ui.Click(f, "Voir"); Ui.Click(f, "Suivant"); Ui.Call(f, "buttonOpenDicoClick"); })
                .Then<Form1>(f => { WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", 1); Ui.Call(f, "buttonOpenDicoClick"); })); // the site can't be reached
            // Skip(1) passes the load message; one lookup finds its word, and the unknown word and
            // the unreachable site each report not found.
            Assert.Equal(new[] { "Le mot n'a pas été trouvé ...", "Le mot n'a pas été trouvé ..." }, messages.Skip(1));
            // The script runs as its own process, so its output file may appear late.
            for (int i = 0; i < 50 && !File.Exists("navigateur.txt"); i++) System.Threading.Thread.Sleep(100);
            Assert.Equal(new[] { "vocabulaire_" + entry + ".html" }, File.ReadAllLines("navigateur.txt"));
        }
        finally
        {
            // The default proxy is restored and the stub stopped even when an assertion fails.
            WebRequest.DefaultWebProxy = proxy;
            site.Kill();
        }
    }

    static bool Listening(int port)
    {
        // A successful connection shows the stub is listening; a refused one throws
        // SocketException.
        try { new TcpClient("127.0.0.1", port).Close(); return true; }
        catch (SocketException) { return false; }
    }
}
