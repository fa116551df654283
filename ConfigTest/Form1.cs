/*
 * Loads, edits and saves config.cfg, a UTF-8 file of four "key=value" lines holding language 1,
 * language 2, the input list and the output list, in that order. The constructor reads the file
 * into the four public fields, or falls back to defaults if it cannot be opened, then builds the
 * controls and copies the fields into the text boxes. The browse buttons update the path fields
 * with paths made relative to the starting folder. Save writes the four lines back in the same
 * order and closes the form.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace ConfigTest
{
	/// <summary>
	/// Description résumée de Form1.
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form
	{
		public String inputFile="";
		public String outputFile="";
		public String lang1="";
		public String lang2="";
		/// <summary>
		/// Captured once at construction, this is the base folder for every relative path produced
		/// by the browse buttons.
		/// </summary>
		public string currDir = Directory.GetCurrentDirectory();

		public Form1()
		{
			String line;
			int i=0;
			try{
				//Lecture du fichier de configuration
				using (StreamReader readConfig = new StreamReader("config.cfg", System.Text.Encoding.UTF8)) {
					try{
						line = readConfig.ReadLine();
						
						while (line != null) {
							i++;
							// Only the text between the first and second '=' is kept. A line
							// without '=' throws here, and the inner catch then keeps whatever
							// values were read so far. Lines after the fourth are counted but
							// ignored.
							String[] parsed = line.Split(new char[]{'='});
							if(i==1){
								lang1=parsed[1];
							}
							if(i==2){
								lang2=parsed[1];
							}
							if(i==3){
								inputFile=parsed[1];	
							}
							if(i==4){
								outputFile=parsed[1];
							}	
							line = readConfig.ReadLine();	
						}
					}catch(Exception ){
						MessageBox.Show("Une erreur s'est produite lors de la lecture du fichier \"config.cfg\"");
					}
					readConfig.Close();
					readConfig.Dispose();
				}
			}catch (Exception ){
				// Reached when config.cfg cannot be opened; the defaults below are then shown so
				// the user can save them.
				MessageBox.Show("Le fichier de configuration \"config.cfg\" n'est pas present, vous pouvez le créer en indiquant des valeurs puis en cliquant sur \"Savegarder\"");
				lang1="Japonais";
				lang2="Francais";
				if(File.Exists("jlpt3.txt"))
				{
				  	inputFile="jlpt3.txt";
				}
				else
				{
				  	inputFile="";				  	
				}
				outputFile="jlpt1-critique.txt";
			}
			// Runs after the fields are set, because the text boxes assigned below only exist once
			// this call returns.
			InitializeComponent();
			TextBoxLang2.Text=lang2;
			TextBoxLang1.Text=lang1;
			TextBoxOutputFile.Text=outputFile;
			TextBoxInputFile.Text=inputFile;
		}

		/// <summary>
		/// Returns s2 relative to folder s1 when both start with the same character, otherwise s2
		/// unchanged, split and joined on Path.DirectorySeparatorChar. Example on Windows: s1 "C:\a\b",
		/// s2 "C:\a\c\f.txt" gives "..\c\f.txt"; with '/': "/a/b" and "/a/c/f.txt" give "../c/f.txt".
		/// </summary>
		public string getRelativePath(string s1, string s2)
		{
			// Paths whose first characters differ, such as two drive letters, share no folder, so
			// s2 is returned unchanged.
			if (s1[0].Equals(s2[0]))
			{
				String path = "";
				String fileName = "";
				if (s1.EndsWith(Path.DirectorySeparatorChar.ToString()))
				{
					s1 = s1.Substring(0, s1.Length - 1);
				}
				char[] delimiterChars = { Path.DirectorySeparatorChar };
				String[] parsed2 = s2.Split(delimiterChars);
				
				// Splits s2 into its file name and its folder, rejoined without a trailing
				// separator, so "C:\a\c\f.txt" gives "f.txt" and "C:\a\c".
				fileName = parsed2[parsed2.Length - 1];
				String originS2 = "";
				for (int i = 0; i < parsed2.Length; i++)
				{
					if (i != parsed2.Length - 1)
					{
						if (i != parsed2.Length - 2)
						{
							originS2 = originS2 + parsed2[i] + Path.DirectorySeparatorChar;
						}
						else
						{
							originS2 = originS2 + parsed2[i];
						}
					}
				}
				s2 = originS2;
				
				if (s1.Equals(s2))
				{
					// fileName
					return fileName;
				}
				else
				{
					if (s1[0].Equals(s2[0])) {
						char[] delimiterChars1 = { Path.DirectorySeparatorChar };
						String[] parsed = s1.Split(delimiterChars1);
						String[] parsed1 = s2.Split(delimiterChars1);

						// Index 0, the root, is not compared. cnt ends at the first differing
						// segment: with "C:\a\b" against "C:\a\c" it stops at 2, giving one ".."
						// and then "c".
						int cnt = 1;
						while (cnt < parsed.Length && cnt < parsed1.Length) {
							if (!parsed[cnt].Equals(parsed1[cnt]))
								break;
							cnt++;
						}
						for (int i = 0; i < (parsed.Length - cnt); i++)
						{
							path += ".." + Path.DirectorySeparatorChar;
						}
						for (int i = 0; i < (parsed1.Length - cnt); i++)
						{
							path = path + parsed1[cnt + i] + Path.DirectorySeparatorChar;
						}
						path += fileName;
					}
					return path;
				}
			}
			else
			{
				return s2;
			}
		}

		void buttonBrowseInputFileClick(object sender, EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "Text Files (*.txt)|*.txt|CSV Files (*.csv)|*.csv";
			dlg.DefaultExt = ".txt";
			// The paths are kept relative to currDir, so the dialog must leave the working folder as it was.
			dlg.RestoreDirectory = true;
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				if (dlg.CheckFileExists)
				{
					inputFile = getRelativePath(currDir, dlg.FileName);
					TextBoxInputFile.Text = inputFile;
				}

			}
		}

		void buttonBrowseOutputFileClick(object sender, EventArgs e)
		{
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.Filter = "Text Files (*.txt)|*.txt|CSV Files (*.csv)|*.csv";
			dlg.DefaultExt = ".txt";
			dlg.OverwritePrompt = false;
			dlg.RestoreDirectory = true;
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				if (dlg.CheckPathExists)
				{
					outputFile = getRelativePath(currDir, dlg.FileName);
					
					TextBoxOutputFile.Text = outputFile;
				}

			}
		}

		void buttonSaveClick(object sender, EventArgs e)
		{
			// Only the language boxes are read back. Both paths come from the last browse or from
			// the loaded config.
			lang1 = TextBoxLang1.Text;
			lang2 = TextBoxLang2.Text;
			// The input file must exist relative to the working folder, but the output path only
			// has to be non-empty.
			if (outputFile != null && inputFile != null && lang1 != null && lang2 != null && inputFile != "" && File.Exists(inputFile) 
				 && lang1 != "" && outputFile != "" && lang2 != "")
			{
				if(File.Exists("config.cfg"))
					File.Delete("config.cfg");
				StreamWriter writeConfig = new StreamWriter("config.cfg",false, Encoding.UTF8);
				writeConfig.WriteLine("langue1="+lang1);
				writeConfig.WriteLine("langue2="+lang2);
				writeConfig.WriteLine("InputFile="+inputFile);
				writeConfig.WriteLine("OutputFile="+outputFile);
				writeConfig.Close();
				writeConfig.Dispose();
				// Closing the only form ends Application.Run, so the program exits after saving.
				this.Close();
				this.Dispose();

			}
			else
			{
				MessageBox.Show("Erreur, veuillez vérifier les paramètres");
			}

		}
	}
}
