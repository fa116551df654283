/*
 * Translates a comma-separated word list using the dictionary file dico.txt, writing one "first
 * column,translation" line per input line and then showing coverage percentages. Main asks for the
 * input and output paths and reads the input twice: once to collect its first and second columns,
 * then to extract a lookup key from each line. Each key is passed to SearchDico, which scans
 * alDico; alDico must be loaded from dico.txt before the loop. When the dictionary has nothing,
 * the input's second column is used instead. Each line adds one element to each list, so the i-th
 * key lines up with the i-th entry of the other two lists.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.IO;

namespace Test___TradList
{
    class Program
    {
        /// <summary>
        /// Holds the lines of dico.txt, one entry per element, filled by Main before any lookup;
        /// SearchDico returns null for every word while it is empty.
        /// </summary>
        public static ArrayList alDico = new ArrayList();

        [STAThread]
        static void Main(string[] args)
        {
            // Lookup key per input line: the first column cut at its first space, so "chat
            // noir,cat" gives "chat".
            ArrayList alMotsAuDebut = new ArrayList();
            // Second column of each input line, or "" when the line has no comma; it becomes the
            // translation when the dictionary has none.
            ArrayList alMotsATraduire = new ArrayList();
            // First column of each input line, written unchanged before the comma in the output.
            ArrayList alMotsTraduits = new ArrayList();

            string cheminWords = "";
            string cheminLanguage = "";
            // The dictionary is looked for in the working directory, not next to the chosen list.
            string cheminProgram = Directory.GetCurrentDirectory();

            MessageBox.Show("Choisir une liste à traduire");
            OpenFileDialog ofdFile = new OpenFileDialog();
            ofdFile.Filter = "Text Files (*.txt)|*.txt|CSV Files (*.csv)|*.csv";
            ofdFile.DefaultExt = ".txt";

            if (ofdFile.ShowDialog() == DialogResult.OK)
            {
                cheminWords = ofdFile.FileName;
            }

            MessageBox.Show("Créer un enregistrement pour la liste traduite");
            SaveFileDialog sfdFile = new SaveFileDialog();
            sfdFile.Filter = "Text Files (*.txt)|*.txt|CSV Files (*.csv)|*.csv";
            sfdFile.DefaultExt = ".txt";

            if (sfdFile.ShowDialog() == DialogResult.OK)
            {
                cheminLanguage = sfdFile.FileName;
            }

            try
            {
                // If the list cannot be opened, for example when the dialog was cancelled and the
                // path is empty, the outer catch only shows a message; the second open below then
                // fails too, so no output is written.
                StreamReader srReadFile = new StreamReader(cheminWords, System.Text.Encoding.UTF8);

                string stDataline = srReadFile.ReadLine();

                while (stDataline != null)
                {
                    // Extra commas are ignored, because only the first two fields are read.
                    string[] stSplittedLine = stDataline.Split(',');

                    try
                    {
                        // A line without a comma splits into one element, so reading index 1
                        // throws and the catch records the first column with an empty fallback.
                        if (stSplittedLine[1] != null)
                        {
                            alMotsTraduits.Add(stSplittedLine[0]);
                            alMotsATraduire.Add(stSplittedLine[1]);
                        }
                        else alMotsATraduire.Add("");
                    }
                    catch
                    {
                        alMotsTraduits.Add(stSplittedLine[0]);
                        alMotsATraduire.Add("");
                    }

                    stDataline = srReadFile.ReadLine();
                }

                srReadFile.Close();
                srReadFile.Dispose();

            }
            catch
            {
                MessageBox.Show("Liste non présente");
            }            

            if (!File.Exists(cheminProgram + "\\dico.txt"))
            {
                MessageBox.Show("Il manque le fichier \"dico.txt\", le programme va se terminer");
                Application.Exit();
            }
            else
            {
                StreamReader srDico = new StreamReader(cheminProgram + "\\\\dico.txt");
                string stData = srDico.ReadLine();

                while (stData != null)
                {
                    // Lines are stored verbatim, including the spaces, brackets and slashes that
                    // SearchDico later parses.
                    alDico.Add(stData);
                    stData = srDico.ReadLine();
                }

                srDico.Close();
                srDico.Dispose();

                bool error = false;

                StreamReader srReadSecondFile = null;
                try
                {
                    srReadSecondFile = new StreamReader(cheminWords, System.Text.Encoding.UTF8);
                }
                catch
                {
                    error = true;
                }

                if (!error)
                {
                    string stDataline = srReadSecondFile.ReadLine();

                    while (stDataline != null)
                    {
                        string[] stSplittedLine = stDataline.Split(',');
                        // This uses the same comma split as the first pass, so each key lands at
                        // the same index as its columns.
                        string[] stTmp = stSplittedLine[0].Split(' ');
                        alMotsAuDebut.Add(stTmp[0]);
                        stDataline = srReadSecondFile.ReadLine();
                    }

                    srReadSecondFile.Close();
                    srReadSecondFile.Dispose();

                    StreamWriter swFileToWrite = null;
                    try
                    {
                        swFileToWrite = new StreamWriter(cheminLanguage, false, System.Text.Encoding.UTF8);
                    }
                    catch
                    {
                        MessageBox.Show("Impossible de créer la liste traduite");
                        error = true;
                    }

                    int i = 0;
                    // The progress step is one twentieth of the list, so a line prints about every
                    // 5%; 200 keys give value 10 and print "05%" at i = 10 and "10%" at i = 20.
                    // Lists under 20 keys give 0, and the check below then skips progress so no
                    // modulo by zero occurs.
                    int value = alMotsAuDebut.Count / 20;
                    
                    if (!error)
                    {
                        double noTranslate = 0;
                        double noTranslateFromFile = 0;

                        foreach (string word in alMotsAuDebut)
                        {
                            i++;
                            string translatedWord = SearchDico(word);
                            if (translatedWord == null)
                            {
                                noTranslate++;
                                // i was already incremented, so i - 1 is the zero-based index of
                                // the current key.
                                string fileWord = (string)alMotsATraduire.ToArray().GetValue(i - 1);
                                // A key counts as recovered from the file only when its second
                                // column is non-empty. Otherwise translatedWord stays null, and
                                // the output line ends right after the comma.
                                if (fileWord != "")
                                {
                                    noTranslateFromFile++;
                                    translatedWord = fileWord;
                                }
                            }

                            if(value != 0)
                            {
                                if (i % value == 0)
                                {
                                    double valeur = ((double)i / alMotsAuDebut.Count) * 100;
                                    Console.WriteLine(valeur.ToString("00") + "%");
                                }
                            }

                            swFileToWrite.WriteLine(alMotsTraduits.ToArray().GetValue(i - 1).ToString() + "," + translatedWord);
                        }

                        // Percentages are taken over all keys. For example, 200 keys with 50
                        // missing from the dictionary, 20 of them recovered from the file, give
                        // 75.00, 10.00 and a total of 85.00.
                        string translate = ((1 - noTranslate / alMotsAuDebut.Count) * 100).ToString("0.00");
                        string translateFromFile = ((noTranslateFromFile / alMotsAuDebut.Count) * 100).ToString("0.00");
                        string total = ((1 - noTranslate / alMotsAuDebut.Count + noTranslateFromFile / alMotsAuDebut.Count) * 100).ToString("0.00");

                        swFileToWrite.Close();
                        swFileToWrite.Dispose();

                        MessageBox.Show("La liste a été traduite à " + translate + "%\n" + translateFromFile +
                                        "% ont été récupérés de la liste initiale\nSoit un total de " + total + "% de mots disponibles");
                    }
                }
            }
        }

        /// <summary>
        /// Returns every translation in alDico for word, or null when no line matches. A line
        /// matches when its first space-separated token, or the text of its first bracket pair,
        /// equals word exactly.
        /// </summary>
        public static string SearchDico(string word)
        {
            string result = null;

            // Every matching line is appended to result, so several dictionary entries for one
            // word are joined by '/' into a single string.
            foreach (string line in alDico)
            {
                bool found = false;
                // This case-sensitive substring test cheaply rules out most lines before the exact
                // comparisons.
                if (line.Contains(word))
                {
                    string[] firstWord = line.Split(' ');

                    if (firstWord[0].Equals(word))
                    {
                        found = true;
                    }
                    else
                    {
                        try
                        {
                            // The bracketed form is the text between the first '[' and the next
                            // ']'. A line with no brackets throws here, and the catch leaves found
                            // false.
                            string[] expression = line.Split('[');
                            string[] shortWord = expression[1].Split(']');
                            if (shortWord[0].Equals(word))
                            {
                               found = true;
                            }
                        }
                        catch { }
                    }

                    if(found)
                    {
                        if (result != null)
                            result += "/";
                        // The translations are the slash-separated segments between the headword
                        // segment and the final segment.
                        string[] splittedLine = line.Split('/');
                        int noTradTour = 0;
                        foreach (string trad in splittedLine)
                        {
                            // Segment 0 and the last segment are dropped. Middle segments get a
                            // trailing '/', except the second-to-last, which closes the entry;
                            // "chat [cat] /cat/kitty/" splits into four parts and yields
                            // "cat/kitty".
                            if (noTradTour != 0 && noTradTour != splittedLine.Length - 2 && noTradTour != splittedLine.Length - 1)
                            {
                                result += trad + "/";
                            }
                            else
                            {
                                // With exactly one '/', the second-to-last segment is segment 0,
                                // so the text before the slash is appended. A matching line with
                                // no '/' appends nothing.
                                if(noTradTour == splittedLine.Length - 2)
                                {
                                    result += trad;
                                }
                            }

                            noTradTour++;
                        }
                    }
                }
            }

            return result;
        }
    }
}
