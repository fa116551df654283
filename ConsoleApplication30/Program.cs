/*
 * Asks the user, through file dialogs, for an input text or CSV file and an output file, then
 * reads a replacement string from the console. Each input line is rewritten so that only its first
 * comma stays and the following fields are joined by that string, streaming line by line from a
 * UTF-8 reader to a UTF-8 writer.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace ConsoleApplication30
{
    class Program
    {
        /// <summary>
        /// The common file dialogs need a single-threaded apartment on the main thread.
        /// </summary>
        [STAThread]

        static void Main(string[] args)
        {

            string csvpath = "";
            string savepath = "";

            MessageBox.Show("Choisir une liste à convertir");
            OpenFileDialog fd = new OpenFileDialog();
            fd.Filter = "Text Files (*.txt)|*.txt|CSV Files (*.csv)|*.csv";
            fd.DefaultExt = ".txt";
            if (fd.ShowDialog() == DialogResult.OK)
            {
                csvpath = fd.FileName;
            }
            // A cancelled dialog leaves no path: the program ends without converting anything.
            if (csvpath == "")
                return;


            MessageBox.Show("Créer un enregistrement pour la liste convertie");
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "Text Files (*.txt)|*.txt|CSV Files (*.csv)|*.csv";
            sfd.DefaultExt = ".txt";
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                savepath = sfd.FileName;
            }
            if (savepath == "")
                return;


            Console.WriteLine("Choisir un caractère (ou plusieurs) pour remplacer les virgules (sauf la première) de chaque ligne");
            string replaceSymbol = Console.ReadLine();

            // The false argument overwrites any existing file rather than appending.
            StreamWriter nsw = new StreamWriter(savepath, false, Encoding.UTF8);
            StreamReader csr = new StreamReader(csvpath, System.Text.Encoding.UTF8);
            string ligne = csr.ReadLine();

            while (ligne != null)
            {
                string[] bline = ligne.Split(',');
                string chaine = "";

                // With "a,b,c,d" and ";" the fields after the first become "b;c;d", with no
                // separator after the last.
                for (int i = 1; i < bline.Length; i++)
                {
                    chaine = chaine + bline[i];
                    if (i != bline.Length - 1)
                        chaine = chaine + replaceSymbol;
                }
                // A line with no comma yields "abc,", and an empty line yields ",".
                string finalLigne = bline[0] + ',' + chaine;

                nsw.WriteLine(finalLigne);
                ligne = csr.ReadLine();
            }
            nsw.Close();
            csr.Close();
            nsw.Dispose();
            csr.Dispose();
        }

    }
}
