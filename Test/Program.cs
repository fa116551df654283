/*
 * Loads settings from config.cfg, reads the comma-separated word list they name and, if it loads,
 * stores it in ProgConf and runs Form1 followed by ConfigTest.Form1. Word list parsing first makes
 * a strict pass that stops at the first bad line. If the user agrees, a second tolerant pass skips
 * bad lines instead. When the list file is absent, it starts the configuration program if that
 * file exists and then exits.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections;
namespace Test
{
    static class Program
    {
        /// <summary>
        /// Point d'entrée principal de l'application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            
            //Lecture du fichier de configuration
            #region Load Config
            String line = "";
            StreamReader sr = null;
            try
            {
                sr = new StreamReader("config.cfg");
                line = sr.ReadLine();
                string[] s;

                int count = 0;
                while (line != null)
                {
                    count++;
                    // s[1] is the text between the first and second '=', so "input=list.txt" gives
                    // "list.txt"; a line without '=' throws here and stops reading further config
                    // lines.
                    s = line.Split('=');
                    if (count == 1)
                    {
                        ProgConf.lang1 = s[1];
                    }

                    if (count == 2)
                    {
                        ProgConf.lang2 = s[1];
                    }

                    if (count == 3)
                    {
                        ProgConf.inputFile = s[1];
                    }

                    if (count == 4)
                    {
                        ProgConf.outputFile = s[1];
                    }


                    line = sr.ReadLine();
                }
            }
            catch
            {

            }
            finally
            {
                if (sr != null)
                    sr.Close();
            }
            #endregion

            //Lecture de la liste de mots
            #region Language list reading
            ArrayList vocabAL = new ArrayList();

            // ligne counts vocabulary entries added, not file lines, since ###time lines do not
            // advance it; it is both each entry's index and the count shown to the user.
            int ligne = 0;

            line = "";

            bool error = false;

            if (File.Exists(ProgConf.inputFile))
            {

                #region r(automatique)-v(manuel)
                try
                {

                    using (StreamReader reader = new StreamReader(ProgConf.inputFile, System.Text.Encoding.UTF8))
                    {
                        line = reader.ReadLine();
                        while (line != null)
                        {
                            // Field 0 is stored as jp and field 1 as fr, and any fields after the
                            // second are dropped. A line without a comma makes array[1] throw,
                            // which the catch below treats like any bad line.
                            string[] array = line.Split(',');
                            if (array[1].Equals(string.Empty) || array[1].Equals(""))
                            {
                                throw new Exception();
                            }
                            else
                            {
                                // A ###time line sets ProgConf.seconds; a non-numeric value makes
                                // Int32.Parse throw, which stops this strict pass.
                                if (array[0].Equals("###time"))
                                {
                                    ProgConf.seconds = Int32.Parse(array[1]);

                                }
                                else
                                {
                                    Vocab v = new Vocab();
                                    v.fr = array[1];
                                    v.jp = array[0];
                                    v.ligne = ligne;

                                    vocabAL.Add(v);
                                    ligne++;
                                }


                            }

                            line = reader.ReadLine();
                        }
                    }
                    error = false;
                }
                catch
                {
                    // Because ligne counts entries, the number shown is how many entries were read
                    // before the failing line; for "a,b", "c," and "d,e" it shows 1.
                    DialogResult result = MessageBox.Show("Fichier d'entrée corrompue a la ligne : " + ligne + ".\nVoulez vous charger le fichier en ignorants les erreurs ?", "Erreur de chargement", MessageBoxButtons.YesNo);
                    if (result.Equals(DialogResult.Yes))
                    {

                        // The strict pass may have partly filled the list, so it is emptied and
                        // the count reset before rereading from the start; with the example above
                        // the tolerant pass yields 2 entries.
                        vocabAL.Clear();
                        ligne = 0;
                        try
                        {

                            using (StreamReader reader = new StreamReader(ProgConf.inputFile, System.Text.Encoding.UTF8))
                            {
                                line = reader.ReadLine();
                                
                                while (line != null)
                                {
                                    string[] array = line.Split(',');
                                    // The tolerant pass skips lines with fewer than two fields or
                                    // an empty second field, and a ###time line whose value is not
                                    // a number.
                                    if (array.Length < 2 || array[1].Equals(string.Empty) || array[1].Equals(""))
                                    {

                                    }
                                    else
                                    {
                                        if (array[0].Equals("###time"))
                                        {
                                            int time;
                                            if (Int32.TryParse(array[1], out time))
                                                ProgConf.seconds = time;

                                        }
                                        else
                                        {
                                            Vocab v = new Vocab();
                                            v.fr = array[1];
                                            v.jp = array[0];
                                            v.ligne = ligne;

                                            vocabAL.Add(v);
                                            ligne++;
                                        }


                                    }

                                    line = reader.ReadLine();
                                }
                            }
                            error = false;
                        }
                        catch
                        {
                            MessageBox.Show("Impossible de charger le fichier");
                            // Reaching here means the file could not be read even when bad lines
                            // are skipped, so no form is started.
                            error = true;
                        }
                    }
                    else
                    {
                        // Declining the tolerant load leaves error set, so Main returns without
                        // opening any form.
                        error = true;
                    }
                }
                #endregion

                if (!error)
                {
                    MessageBox.Show(ligne + "　Mots chargés");
                    ProgConf.vocabAL = vocabAL;
                    // ArrayList.Clone is a shallow copy: both lists hold the same Vocab objects,
                    // but adding or removing items in one does not change the other.
                    ProgConf.vocabALCopy = (ArrayList)ProgConf.vocabAL.Clone();

                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    // Run blocks until Form1 closes; only then does the configuration window open.
                    Application.Run(new Form1()); 
  
                    Application.Run(new ConfigTest.Form1()); 
                }
            }
            else//Fichier de liste de mot non trouve
            {
                MessageBox.Show("Liste de vocabulaire non présente a l'emplacement : " + ProgConf.inputFile);
               
                
                    if (File.Exists("Configure TestVocab.exe"))
                    {
                        // The configuration program is looked up by relative path in the current
                        // working directory, as config.cfg is.
                        System.Diagnostics.Process process = System.Diagnostics.Process.Start("Configure TestVocab.exe");
                    }
                    else
                    {
                        MessageBox.Show("Il manque des fichiers nécessaires au fonctionnement du programme");
                    }

                    Application.Exit();
                
            }
            #endregion

        }
    }
}
