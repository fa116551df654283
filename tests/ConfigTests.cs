using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class ConfigTests : InFolder
{
    [Fact]
    public void OpensWithTheValuesOfConfigCfg()
    {
        Write("config.cfg", "langue1=Coreen", "langue2=Anglais", "InputFile=mots.txt", "OutputFile=durs.txt");
        string[] boxes = null;
        using (var ui = new Ui().Then<ConfigTest.Form1>(f =>
        {
            boxes = new[] { "TextBoxLang1", "TextBoxLang2", "TextBoxInputFile", "TextBoxOutputFile" }.Select(n => Ui.Find(f, n).Text).ToArray();
            f.Close();
        }))
        {
            Ui.Main("ConfigTest.Program, Configure TestVocab");
            Assert.Empty(ui.Messages);
        }
        Assert.Equal(new[] { "Coreen", "Anglais", "mots.txt", "durs.txt" }, boxes);
    }
}
