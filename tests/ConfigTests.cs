/*
 * Exercises the configuration window, ConfigTest.Form1, by running the Configure TestVocab
 * program's Main in-process under a Ui script that reads the window, clicks its buttons and
 * answers its dialogs. Each test prepares files in the fresh folder that InFolder makes current,
 * then checks the four text boxes, the recorded message boxes or the config.cfg that was written.
 * RelativePathRules instead calls getRelativePath directly on a form built without Main.
 */
using System.IO;
using System.Linq;
using Xunit;
using Form1 = ConfigTest.Form1;

public class ConfigTests : InFolder
{
    /// <summary>
    /// The order matters: both languages, then the input and output files, matching the expected
    /// arrays in the tests.
    /// </summary>
    static string[] Boxes(Form1 f) =>
        new[] { "TextBoxLang1", "TextBoxLang2", "TextBoxInputFile", "TextBoxOutputFile" }.Select(n => Ui.Find(f, n).Text).ToArray();

    /// <summary>
    /// Expectations are written with '/', so they match the separator of the platform the tests run
    /// on.
    /// </summary>
    static string P(string path) => path.Replace('/', Path.DirectorySeparatorChar);

    static Ui Run(Ui ui)
    {
        // Main returns once the program's windows are gone; disposing ui then rethrows any
        // exception a step raised.
        using (ui) Ui.Main("ConfigTest.Program, Configure TestVocab");
        return ui;
    }

    [Fact]
    public void OpensWithTheValuesOfConfigCfg()
    {
        Write("config.cfg", "langue1=Coreen", "langue2=Anglais", "InputFile=mots.txt", "OutputFile=durs.txt");
        string[] boxes = null;
        Assert.Empty(Run(new Ui().Then<Form1>(f => { boxes = Boxes(f); f.Close(); })).Messages);
        Assert.Equal(new[] { "Coreen", "Anglais", "mots.txt", "durs.txt" }, boxes);
    }

    [Fact]
    public void WithoutConfigCfgOpensWithTheDefaults()
    {
        string[] boxes = null;
        var ui = Run(new Ui().Then<Form1>(f => { boxes = Boxes(f); f.Close(); }));
        // Without config.cfg exactly one message box appears, and the defaults leave the input box
        // empty.
        Assert.StartsWith("Le fichier de configuration \"config.cfg\" n'est pas present", ui.Messages.Single());
        Assert.Equal(new[] { "Japonais", "Francais", "", "jlpt1-critique.txt" }, boxes);
    }

    [Fact]
    public void ExplorerGivesTheChosenFilesRelativeToTheWorkingFolder()
    {
        Write("autre/mots.txt", "猫,chat");
        Write("travail/config.cfg", "langue1=Japonais", "langue2=Francais", "InputFile=", "OutputFile=");
        // Paths chosen in the dialogs are expected relative to this folder, not to Dir.
        Directory.SetCurrentDirectory(Path.Combine(Dir, "travail"));
        string[] boxes = null;
        Run(new Ui().Then<Form1>(f => Ui.Click(f, "buttonBrowseInputFile")).Answer(Path.Combine(Dir, "autre/mots.txt"))
            .Then<Form1>(f => Ui.Click(f, "buttonBrowseOutputFile")).Answer(Path.Combine(Dir, "travail/durs.txt"))
            .Then<Form1>(f => { boxes = Boxes(f); f.Close(); }));
        Assert.Equal(new[] { P("../autre/mots.txt"), "durs.txt" }, boxes.Skip(2));
    }

    [Fact]
    public void SaveWritesConfigCfgAndClosesOnlyWithEveryFieldAndAnExistingInput()
    {
        Write("jlpt3.txt", "猫,chat");
        bool[] written = new bool[2];
        // Three saves: the first with an empty language, the second with the input file deleted,
        // the third with both restored; only the third writes config.cfg and closes the window.
        var ui = Run(new Ui().Then<Form1>(f => { Ui.Find(f, "TextBoxLang1").Text = ""; Ui.Click(f, "Sauvegarder"); })
            .Then<Form1>(f => { written[0] = File.Exists("config.cfg"); Ui.Find(f, "TextBoxLang1").Text = "Japonais"; File.Delete("jlpt3.txt"); Ui.Click(f, "Sauvegarder"); })
            .Then<Form1>(f => { written[1] = File.Exists("config.cfg"); Write("jlpt3.txt", "猫,chat"); Ui.Click(f, "Sauvegarder"); }));
        Assert.Equal(new[] { false, false }, written);
        // Skip(1) passes over the notice about the missing config.cfg, which appears first because
        // this test writes none.
        Assert.Equal(new[] { "Erreur, veuillez vérifier les paramètres", "Erreur, veuillez vérifier les paramètres" }, ui.Messages.Skip(1));
        Assert.Equal(new[] { "langue1=Japonais", "langue2=Francais", "InputFile=jlpt3.txt", "OutputFile=jlpt1-critique.txt" }, File.ReadAllLines("config.cfg"));
    }

    [Fact]
    public void RelativePathRules()
    {
        Write("config.cfg", "langue1=Japonais");
        using (var f = new Form1())
        {
            // A base given without a trailing separator is still treated as a folder.
            Assert.Equal("f.txt", f.getRelativePath(P("/a/b"), P("/a/b/f.txt")));
            Assert.Equal(P("c/f.txt"), f.getRelativePath(P("/a/b/"), P("/a/b/c/f.txt")));
            // From /a/b/d the target /a/c/f.txt needs two steps up to reach /a.
            Assert.Equal(P("../../c/f.txt"), f.getRelativePath(P("/a/b/d"), P("/a/c/f.txt")));
            // A target that is already relative comes back unchanged.
            Assert.Equal(P("x/f.txt"), f.getRelativePath(P("/a/b"), P("x/f.txt")));
        }
    }
}
