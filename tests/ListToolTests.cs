/*
 * Tests three console list tools by calling each one's Main in-process with a prepared standard
 * input and a Ui that answers the open dialog with liste.txt and the save dialog with sortie.txt.
 * Runs that cancel a dialog show that the tool then writes nothing, and otherwise the output file
 * is compared line by line.
 */
using System;
using System.IO;
using Xunit;

public class ListToolTests : InFolder
{
    /// <summary>Runs a list tool's Main with `typed` on standard input, answering its dialogs (by default liste.txt, then sortie.txt).</summary>
    Ui Run(string program, string typed = "", params string[] answers)
    {
        // Replaces standard input for the whole process, so the tool's console reads consume
        // typed.
        Console.SetIn(new StringReader(typed));
        var ui = new Ui(answers.Length > 0 ? answers : new[] { Path.Combine(Dir, "liste.txt"), Path.Combine(Dir, "sortie.txt") });
        using (ui) Ui.Main(program);
        return ui;
    }

    /// <summary>Cancels the open dialog, then the save dialog: each time the tool ends without writing.</summary>
    void CancelEachDialog(string program)
    {
        // Each cancel run types a separator, so only the refused dialog can stop the tool before
        // writing.
        Run(program, ";\n", "Cancel");
        Run(program, ";\n", Path.Combine(Dir, "liste.txt"), "Cancel");
    }

    [Fact]
    public void ConsoleApplication29TurnsTheFirstTypedCharacterIntoAComma()
    {
        Write("liste.txt", "a;b;c", "sans");
        const string program = "ConsoleApplication29.Program, ConsoleApplication29";
        CancelEachDialog(program);
        Run(program, "\n"); // no character typed
        Assert.False(File.Exists("sortie.txt"));
        Run(program, ";\n");
        // In "a;b;c" only the first ';' becomes a comma; "sans" has none and still gains a
        // trailing comma.
        Assert.Equal(new[] { "a,b;c", "sans," }, File.ReadAllLines("sortie.txt"));
    }

    [Fact]
    public void ConsoleApplication30TurnsTheCommasAfterTheFirstIntoTheTypedSymbol()
    {
        Write("liste.txt", "a,b,c", "sans");
        const string program = "ConsoleApplication30.Program, ConsoleApplication30";
        CancelEachDialog(program);
        Assert.False(File.Exists("sortie.txt"));
        Run(program, ";\n");
        // In "a,b,c" the first comma is kept and the second becomes the typed ';'.
        Assert.Equal(new[] { "a,b;c", "sans," }, File.ReadAllLines("sortie.txt"));
    }

    [Fact]
    public void TradListTranslatesWithDicoTxtAndFallsBackOnTheList()
    {
        const string program = "Test___TradList.Program, Test___TradList";
        Write("liste.txt", "猫,minou", "いぬ", "象,éléphant", "竜");
        var missing = Run(program);
        Assert.Equal("Il manque le fichier \"dico.txt\", le programme va se terminer", missing.Messages[2]);
        Assert.False(File.Exists("sortie.txt"));

        // The dictionary shipped beside the test binaries is copied in, and one extra line gives 猫
        // a second meaning.
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dico.txt"), Path.Combine(Dir, "dico.txt"));
        File.AppendAllLines("dico.txt", new[] { "猫 [びょう] /matou/" });
        var ui = Run(program);
        // 猫 gets both meanings joined by '/', いぬ takes its dictionary meaning, 象 keeps the list's
        // and 竜 stays empty: two of four translated (50%) plus one from the list (25%).
        Assert.Equal(new[] { "猫,chat/matou", "いぬ,chien", "象,éléphant", "竜," }, File.ReadAllLines("sortie.txt"));
        // ToString follows the current culture, so the expected decimal separator matches the one
        // the program prints.
        Assert.Equal("La liste a été traduite à " + 50.ToString("0.00") + "%\n" + 25.ToString("0.00") +
            "% ont été récupérés de la liste initiale\nSoit un total de " + 75.ToString("0.00") + "% de mots disponibles", ui.Messages[2]);
    }
}
