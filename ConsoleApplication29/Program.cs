/*
 * Asks through dialogs for a source text or CSV file and a destination file, then reads a
 * separator from the console and copies the source line by line in UTF-8, turning the first
 * occurrence of the separator's first character in each line into a comma. The program returns
 * without writing anything if either dialog is cancelled or the console answer is empty.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace ConsoleApplication29
{
    class Program
    {
        /// <summary>
        /// Windows Forms file dialogs need a single-threaded apartment on the calling thread.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            string OldFile = "";
            string NewFile = "";
            MessageBox.Show("Choisir une liste à convertir");
            OpenFileDialog OldFileDialog = new OpenFileDialog();
            OldFileDialog.Filter = "Text Files (*.txt)|*.txt|CSV Files (*.csv)|*.csv";
            OldFileDialog.DefaultExt = ".txt";
            if (OldFileDialog.ShowDialog() == DialogResult.OK)
            {
                OldFile = OldFileDialog.FileName;
            }
            // A cancelled dialog leaves no path: the program ends without converting anything.
            if (OldFile == "")
                return;
            MessageBox.Show("Créer un enregistrement pour la liste convertie");
            SaveFileDialog NewFileDialog = new SaveFileDialog();
            NewFileDialog.Filter = "Text Files (*.txt)|*.txt|CSV Files (*.csv)|*.csv";
            NewFileDialog.DefaultExt = ".txt";
            if (NewFileDialog.ShowDialog() == DialogResult.OK)
            {
                NewFile = NewFileDialog.FileName;
            }
            if (NewFile == "")
                return;
            Console.WriteLine("Choisir le premier caractere a remplacer dans chaques lignes (uniquement la premiere occurence de ce caractere sera remplace dans chacune des lignes)");
            string Separator = Console.ReadLine();
            // An empty answer leaves no character to replace: the program ends before the new
            // file is created.
            if (string.IsNullOrEmpty(Separator))
                return;
            using (var Import = new StreamReader(OldFile, Encoding.UTF8))
            {
                // Passing false for append overwrites any existing file at the chosen path.
                using (var Export = new StreamWriter(NewFile, false, Encoding.UTF8))
                {
                    string Line = Import.ReadLine();
                    while (Line != null)
                    {

                        // Splitting on every occurrence and rejoining means only the first gap
                        // becomes a comma.
                        string[] words = Line.Split(Separator[0]);

                        string message = "";

                        // For example, with the separator ";" the line "a;b;c" splits into three
                        // words and builds "a," then "b;" then "c", giving "a,b;c", while "a;b"
                        // gives "a,b".
                        for (int i = 0; i < words.Length; i++)
                        {
                            // A line without the separator yields a single word, which ends up
                            // here and gets a trailing comma: "abc" becomes "abc," and an empty
                            // line becomes ",".
                            if (i == 0)
                            {
                                message += words[i] + ",";
                            }
                            else if (i != words.Length - 1)
                            {
                                message += words[i] + Separator;
                            }
                            else
                            {
                                message += words[i];
                            }
                        }


                        // Each line is ended with the writer's default newline, whatever line
                        // ending the source used.
                        Export.WriteLine(message);

                        Line = Import.ReadLine();

                    }
                    Export.Close();
                    Export.Dispose();
                }
                Import.Close();
                Import.Dispose();
            }
        }
    }
}
