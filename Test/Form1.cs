/*
 * Runs a vocabulary quiz window. Words from ProgConf are drawn at random, and one side is shown as
 * the prompt. The Voir/Suivant button, or the auto-advance timer, first reveals the other side and
 * then moves to a new word. State lives in static fields: vocabAL holds the words not yet passed,
 * vocabALOld records every word in the order shown, and history counts how many steps back from
 * the newest entry the display sits. In edit mode a shown entry can be rewritten in
 * ProgConf.inputFile, and Enregistrer appends the pair to ProgConf.outputFile. Enregistrer
 * progression writes the elapsed time and the remaining words to a chosen file.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net;
using System.IO;

namespace Test
{
	/// <summary>
	/// Description résumée de Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Index in vocabAL of the word on screen; -1 means no word has been loaded yet, which
		/// tells LoadNewTexts and DeleteCurrentText that there is nothing to remove.
		/// </summary>
		public static int currentVocab = -1; 
		public static Random rdm = new Random((int)DateTime.Now.Ticks);
		/// <summary>
		/// Reference copies of the shown texts; the TextChanged handlers restore the boxes to these
		/// values whenever edition is 0.
		/// </summary>
		public static string textJp = "";
		public static string textFr = "";
		/// <summary>
		/// "jp" shows the lang1 side as the prompt and hides the lang2 box; "fr" does the reverse.
		/// </summary>
		public static string mode = "jp";
		public static ArrayList vocabAL = new ArrayList();
		/// <summary>
		/// Grows by one entry per word loaded, so its last element is always the word most recently
		/// drawn.
		/// </summary>
		public static ArrayList vocabALOld = new ArrayList();
		private static System.Windows.Forms.Timer timerClock = new System.Windows.Forms.Timer();	
		private static System.Windows.Forms.Timer timerLabel = new System.Windows.Forms.Timer();	
		public static int seconds = 0;
		/// <summary>
		/// Steps back from the newest vocabALOld entry; the entry displayed is
		/// vocabALOld[Count-1-history], so 0 means the current word.
		/// </summary>
		public static int history = 0;
		/// <summary>
		/// "Shown" or "Hidden": whether the answer of the current word was revealed, so that
		/// returning from history to 0 restores the same view.
		/// </summary>
		public static string lastState = "Hidden";
		/// <summary>
		/// 0 outside edit mode, 1 inside; gates the per-side save buttons and the reverting of
		/// typed text.
		/// </summary>
		public static int edition = 0;
		public static string typeSaved = "";
		public static bool isDefilement = false;
		public static int defilementNumber = 1;
		/// <summary>
		/// Static, so it outlives a single Form1 and is shared by every instance.
		/// </summary>
		public static System.Windows.Forms.Timer timerDefilement = new System.Windows.Forms.Timer();
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox textBoxJp;
		private System.Windows.Forms.TextBox textBoxFr;
		private System.Windows.Forms.Label labelJp;
		private System.Windows.Forms.Label labelFr;
		private System.Windows.Forms.Button buttonChange;
		private System.Windows.Forms.Button buttonView;
		private System.Windows.Forms.Button buttonSave;
		private System.Windows.Forms.Button buttonPrevious;
		private System.Windows.Forms.Button buttonSaveProgress;
		private System.Windows.Forms.Label labelTimer;
		private System.Windows.Forms.Label labelWordsLeft;
		private System.Windows.Forms.Label labelMode;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button buttonOpenDico;
		private System.Windows.Forms.ToolTip toolTipOpenDico;
		private System.Windows.Forms.Button buttonSaveJpText;
		private System.Windows.Forms.Button buttonEdition;
		private System.Windows.Forms.Button buttonSaveFrText;
		private System.Windows.Forms.Label labelSavedFR;
		private System.Windows.Forms.Label labelSavedJP;
		private System.Windows.Forms.Button buttonActiveDefilement;
		private System.Windows.Forms.Label labelDefilement;
		private System.Windows.Forms.TrackBar trackBarDefilement;
		private System.Windows.Forms.Label labelMoins;
		private System.Windows.Forms.Label labelPlus;

		public Form1()
		{
			// The auto-advance tick runs the same steps as a Voir/Suivant click; its interval
			// stays 15185 ms until the track bar is first moved.
			timerDefilement.Tick += new EventHandler(timerDefilementProcessor);
			timerDefilement.Interval = 15185;
			// Takes the list by reference, so removals made here also show in ProgConf.vocabAL.
			vocabAL = ProgConf.vocabAL;
			seconds = ProgConf.seconds;
			
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();
			
			labelMode.Text = "Mode actuel : "+ProgConf.lang1;
			// Draws the first word while currentVocab is still -1, so nothing is removed from the
			// list.
			LoadNewTexts();
			

			// Splits the resumed seconds into mm:ss, e.g. 125 gives minute 2, seconde 5 and "Temps
			// : 02:05".
			int minute = seconds/60;
			int seconde = seconds - (minute*60);
			string timer = "Temps : "+String.Format("{0:00}", minute)+":"+String.Format("{0:00}", seconde);
			labelTimer.Text = timer;

			labelWordsLeft.Text = "Mots restants : " + vocabAL.Count;
			timerClock.Tick += new EventHandler(TimerEventProcessor);
 
			timerClock.Interval = 1000;
			timerClock.Start();

			// The dictionary lookup only applies when the prompt language is Japanese.
			if(!ProgConf.lang1.ToLower().Equals("japonais")){
				buttonOpenDico.Visible = false;
			}

			labelFr.Text = ProgConf.lang2;
			labelJp.Text = ProgConf.lang1;
			// Starts in the "jp" view with the lang2 answer hidden.
			textBoxFr.Visible = false;

			buttonView.Select();
		}

		public void AddToHistory(){
			// Appends the vocabAL element at currentVocab, so currentVocab must already point at
			// the newly drawn word.
			vocabALOld.Add(vocabAL.ToArray().GetValue(currentVocab));
		}

		public void LoadNewTexts(){
			//Si il reste d'autres mots à traduire
			if(vocabAL.Count != 1 || currentVocab == -1){
				DeleteCurrentText();

				//On selectionne un nouveau mot au hasard
				int randomNumber = rdm.Next(0,vocabAL.Count);
				Vocab newV = (Vocab)vocabAL.ToArray().GetValue(randomNumber);
				// Goes through setTextBoxes so the reference texts change before the boxes do.
				setTextBoxes(newV.fr,newV.jp);

				//On conserve en mémoire l'Indice du mot que l'on vient de charger
				currentVocab = randomNumber;

				//On rajoute le vocab à l'historique
				AddToHistory();
			}else{
				timerDefilement.Stop();
				// Counts the current second, which the clock has not ticked yet, before splitting
				// it into minutes and seconds.
				seconds ++;
				int minute = seconds / 60;
				int seconde = seconds - (minute*60);

				MessageBox.Show("Félicitation, vous avez fini la liste de vocabulaire de "+vocabALOld.Count+" mots  en "+minute+" minutes et "+seconde+" secondes");
				this.Close();
				this.Dispose();
			}
		}
		public void DeleteCurrentText(){
			//On ne supprime que si currentVocab != -1, il ne l'est que lors de la 1ere execution
			if(currentVocab != -1){
				// Removes by value the element at the remembered index; currentVocab is only
				// meaningful until this removal shifts the indexes.
				vocabAL.Remove(vocabAL.ToArray().GetValue(currentVocab));
			}
			labelWordsLeft.Text = "Mots restants : " + vocabAL.Count;

		}
		public void setTextBoxes(string fr,string jp){
			// textFr and textJp are assigned before the boxes, because setting a box raises
			// TextChanged, and outside edit mode that handler copies the reference text back into
			// the box. In the other order the new word would be reverted to the old one.
			textFr = fr;
			textJp = jp;

			textBoxFr.Text = textFr;
			textBoxJp.Text = textJp;
		}
		public void timerDefilementProcessor(Object myObject, EventArgs myEventArgs){
			// At history 0 the four tests run in order, and done lets only the first match act.
			// With the answer hidden it is revealed; with it shown, a new word is loaded and the
			// answer box hidden again.
			if(history == 0){
				//Voir vientd'être activé
				bool done = false;
				if(mode.Equals("jp")&& !textBoxFr.Visible && !done){
					textBoxFr.Visible = true;
					if(edition == 1){
						buttonSaveFrText.Enabled = true;
					}
					
					buttonView.Text = "Suivant";
					done = true;
					lastState = "Shown";
				}

				if(mode.Equals("fr")&& !textBoxJp.Visible && !done){
					textBoxJp.Visible = true;
					if(edition == 1){
						buttonSaveJpText.Enabled = true;
					}

					buttonView.Text = "Suivant";
					done = true;
					lastState = "Shown";
				}

				//Suivant vient d'être activé
				if(mode.Equals("jp")&& textBoxFr.Visible && !done){
					LoadNewTexts();
					
					buttonSave.Enabled = true;
					textBoxFr.Visible = false;
					if(edition == 1){
						buttonSaveJpText.Enabled = true;
						buttonSaveFrText.Enabled = false;
					}
					buttonView.Text = "Voir";
					done = true;
					lastState = "Hidden";
				}

				if(mode.Equals("fr")&& textBoxJp.Visible && !done){
					LoadNewTexts();
					
					buttonSave.Enabled = true;
					textBoxJp.Visible = false;
					if(edition == 1){
						buttonSaveJpText.Enabled = false;
						buttonSaveFrText.Enabled = true;
					}
					buttonView.Text = "Voir";
					done = true;
					lastState = "Hidden";
					return;
				}
			}else{
				// Inside history each tick moves one entry toward the newest, as a Voir/Suivant
				// click does.
				history -- ;

				Vocab v = (Vocab)vocabALOld.ToArray().GetValue(vocabALOld.Count-1-history);
				textFr = v.fr;
				textJp = v.jp;
				textBoxFr.Text = textFr;
				textBoxJp.Text = textJp;

				// Back at the newest entry, the view it had before browsing is restored from
				// lastState.
				if(history == 0){
					if(lastState.Equals("Shown")){
						textBoxFr.Visible = true;
						textBoxJp.Visible = true;
						if(edition == 1){
							buttonSaveJpText.Enabled = true;
							buttonSaveFrText.Enabled = true;
						}
						buttonView.Text = "Suivant";
					}else{
						buttonView.Text = "Voir";
						if(mode.Equals("jp")){
							textBoxJp.Visible = true;
							textBoxFr.Visible = false;
							if(edition == 1){
								buttonSaveJpText.Enabled = true;
								buttonSaveFrText.Enabled = false;
							}
						}else{
							textBoxJp.Visible = false;
							textBoxFr.Visible = true;
							if(edition == 1){
								buttonSaveJpText.Enabled = false;
								buttonSaveFrText.Enabled = true;
							}
						}
					}
				}
			}
		}
		private void TimerEventProcessor(Object myObject,EventArgs myEventArgs) 
		{
			// Adds one second per 1000 ms tick; minutes are not wrapped, so 100 minutes or more
			// show three digits.
			seconds ++;
			int minute = seconds/60;
			int seconde = seconds - (minute*60);

			String timer = "Temps : "+String.Format("{0:00}",minute)+":"+String.Format("{0:00}",seconde);
			labelTimer.Text = timer;

		}

		public bool OpenDictionnary(string word){
			//Envoi le mot au site du dictionnaire japonais et obtient la page
			WebClient client = new WebClient();
			// Escapes the word so it can be placed in the query string.
			string safeName = System.Uri.EscapeUriString(word);
			string url = "http://www.dictionnaire-japonais.com/rechercher.php?PHPSESSID=&mot="+safeName+"&jpIN=1&frIN=1&search=1&romajiIN=1";
			// A site that can't be reached is reported like a word that isn't found.
			string content;
			try{
				content = client.DownloadString(url);
			}catch{
				client.Dispose();
				return false;
			}
			client.Dispose();
			
			string code = "";
			string finalURL = "";
			bool error = false;
			try{
				// Skips the first "detail(" result: it cuts the page at the first match, drops two
				// characters so that match cannot be found again, and takes 15 characters from the
				// second match. The code between the parentheses is then kept, e.g.
				// "detail(1234);.." gives "1234". A missing match makes Substring get -1, and a
				// short tail makes it run past the end; both throw and give false.
				int position = content.IndexOf("detail(");
				//On supprime tout ce qui se trouve avant pour eviter d'obtenir le premier resultat
				string content2 = content.Substring(position);
				
				//Deuxieme resultat
				string content3 = content2.Substring(2);

				int position2 = content3.IndexOf("detail(");
				string snippet= content3.Substring(position2,15);

				code = snippet.Split('(')[1].Split(')')[0];
			}catch{
				error = true;
			}
			


			if(error){
				return false;
			}
			finalURL = "http://www.dictionnaire-japonais.com/vocabulaire_"+code+".html";
			// Opens the entry page with the shell's default handler for the URL.
			System.Diagnostics.Process.Start(finalURL);
			return true;
		}

		//sauvegarde de la ligne actuelle du sujet
		public void saveLigne(int ligne, string type ){
			labelSavedFR.Text = "Enregistré";
			labelSavedJP.Text = "Enregistré";
			typeSaved = type;

			// Both fields of every entry whose ligne matches, in either list, take the current box
			// texts, so browsing back later shows the edit.
			foreach(Vocab v in vocabAL){
				if(v.ligne == ligne){
					v.jp = textBoxJp.Text;
					v.fr = textBoxFr.Text;
				}
			}
			foreach(Vocab v in vocabALOld){
				if(v.ligne == ligne){
					v.jp = textBoxJp.Text;
					v.fr = textBoxFr.Text;
				}
			}


			try{
				using(StreamWriter sr = new StreamWriter(ProgConf.inputFile, false, System.Text.Encoding.UTF8)){
					// The "###time,N" line the list was loaded with is kept, so the clock still resumes from it.
					if(ProgConf.seconds != 0){
						sr.WriteLine("###time,"+ProgConf.seconds);
					}
					for(int cmp = 0; cmp < ProgConf.vocabALCopy.Count;cmp++){
						Vocab v = (Vocab)ProgConf.vocabALCopy.ToArray().GetValue(cmp);
				
						// The row index in vocabALCopy stands for the word's number, so only row
						// `ligne` is rewritten. The words are rewritten whole as "jp,fr" lines.
						if(cmp != ligne){
							sr.WriteLine( v.jp+","+v.fr);
						}else{
							// Only the saved side of the row takes the box text; callers pass "jp"
							// or "fr", and any other type would write no line for that row.
							if(type.Equals("jp")){
								sr.WriteLine(textBoxJp.Text+","+v.fr);
							}
							if(type.Equals("fr")){
								sr.WriteLine(v.jp+","+textBoxFr.Text);
							}
						}
					}
					sr.Close();
					sr.Dispose();
				}

			}catch(Exception e){
				// On failure both labels read "Erreur" and the flash below still shows it.
				MessageBox.Show("Erreur lors de l'access a la liste de vocabulaire : "+ProgConf.inputFile);
				MessageBox.Show(e.ToString());
				labelSavedFR.Text = "Erreur";
				labelSavedJP.Text = "Erreur";
			}

			if(typeSaved.Equals("fr")){
				labelSavedFR.Visible = true;
			}
			if(typeSaved.Equals("jp")){
				labelSavedJP.Visible = true;
			}
			//On lance l'evenement qui restaure l'etat visuel de "enregistré"
			timerLabel.Tick -= new EventHandler(TimerLabelEventProcessor);
			timerLabel.Tick += new EventHandler(TimerLabelEventProcessor);
			timerLabel.Interval = 1300;//time in ms
			timerLabel.Start();
		}
		private void TimerLabelEventProcessor(Object myObject,EventArgs myEventArgs){
			
			// Stopping after the first tick makes the timer a one-shot 1300 ms flash.
			labelSavedFR.Visible = false;
			labelSavedJP.Visible = false;

			//On arrête le timer à chaque fois
			timerLabel.Stop();

		}

		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// The auto-advance timer is static: no tick may reach the closed quiz.
				timerDefilement.Stop();
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.textBoxJp = new System.Windows.Forms.TextBox();
			this.textBoxFr = new System.Windows.Forms.TextBox();
			this.labelJp = new System.Windows.Forms.Label();
			this.labelFr = new System.Windows.Forms.Label();
			this.buttonChange = new System.Windows.Forms.Button();
			this.buttonView = new System.Windows.Forms.Button();
			this.buttonSave = new System.Windows.Forms.Button();
			this.buttonPrevious = new System.Windows.Forms.Button();
			this.buttonSaveProgress = new System.Windows.Forms.Button();
			this.labelTimer = new System.Windows.Forms.Label();
			this.labelWordsLeft = new System.Windows.Forms.Label();
			this.labelMode = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.labelSavedFR = new System.Windows.Forms.Label();
			this.labelSavedJP = new System.Windows.Forms.Label();
			this.buttonSaveFrText = new System.Windows.Forms.Button();
			this.buttonSaveJpText = new System.Windows.Forms.Button();
			this.buttonEdition = new System.Windows.Forms.Button();
			this.buttonOpenDico = new System.Windows.Forms.Button();
			this.toolTipOpenDico = new System.Windows.Forms.ToolTip(this.components);
			this.buttonActiveDefilement = new System.Windows.Forms.Button();
			this.labelDefilement = new System.Windows.Forms.Label();
			this.trackBarDefilement = new System.Windows.Forms.TrackBar();
			this.labelMoins = new System.Windows.Forms.Label();
			this.labelPlus = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBarDefilement)).BeginInit();
			this.SuspendLayout();
			// 
			// textBoxJp
			// 
			this.textBoxJp.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.textBoxJp.Location = new System.Drawing.Point(8, 30);
			this.textBoxJp.Multiline = true;
			this.textBoxJp.Name = "textBoxJp";
			this.textBoxJp.Size = new System.Drawing.Size(160, 79);
			this.textBoxJp.TabIndex = 0;
			this.textBoxJp.TextChanged += new System.EventHandler(this.textBoxJpTextChanged);
			// 
			// textBoxFr
			// 
			this.textBoxFr.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.textBoxFr.Location = new System.Drawing.Point(250, 30);
			this.textBoxFr.Multiline = true;
			this.textBoxFr.Name = "textBoxFr";
			this.textBoxFr.Size = new System.Drawing.Size(160, 79);
			this.textBoxFr.TabIndex = 0;
			this.textBoxFr.TextChanged += new System.EventHandler(this.textBoxFrTextChanged);
			// 
			// labelJp
			// 
			this.labelJp.AutoSize = true;
			this.labelJp.Location = new System.Drawing.Point(8, 11);
			this.labelJp.Name = "labelJp";
			this.labelJp.Size = new System.Drawing.Size(49, 13);
			this.labelJp.TabIndex = 1;
			this.labelJp.Text = "Japonais";
			// 
			// labelFr
			// 
			this.labelFr.AutoSize = true;
			this.labelFr.Location = new System.Drawing.Point(247, 11);
			this.labelFr.Name = "labelFr";
			this.labelFr.Size = new System.Drawing.Size(47, 13);
			this.labelFr.TabIndex = 1;
			this.labelFr.Text = "Français";
			// 
			// buttonChange
			// 
			this.buttonChange.Location = new System.Drawing.Point(9, 207);
			this.buttonChange.Name = "buttonChange";
			this.buttonChange.Size = new System.Drawing.Size(200, 26);
			this.buttonChange.TabIndex = 3;
			this.buttonChange.Text = "Changer de sens";
			this.buttonChange.UseVisualStyleBackColor = true;
			this.buttonChange.Click += new System.EventHandler(this.buttonChangeClick);
			// 
			// buttonView
			// 
			this.buttonView.Location = new System.Drawing.Point(174, 93);
			this.buttonView.Name = "buttonView";
			this.buttonView.Size = new System.Drawing.Size(70, 22);
			this.buttonView.TabIndex = 2;
			this.buttonView.Text = "Voir";
			this.buttonView.UseVisualStyleBackColor = true;
			this.buttonView.Click += new System.EventHandler(this.buttonViewClick);
			// 
			// buttonSave
			// 
			this.buttonSave.Location = new System.Drawing.Point(174, 37);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(70, 22);
			this.buttonSave.TabIndex = 2;
			this.buttonSave.Text = "Enregitrer";
			this.buttonSave.UseVisualStyleBackColor = true;
			this.buttonSave.Click += new System.EventHandler(this.buttonSaveClick);
			// 
			// buttonPrevious
			// 
			this.buttonPrevious.Location = new System.Drawing.Point(174, 65);
			this.buttonPrevious.Name = "buttonPrevious";
			this.buttonPrevious.Size = new System.Drawing.Size(70, 22);
			this.buttonPrevious.TabIndex = 2;
			this.buttonPrevious.Text = "Précédent";
			this.buttonPrevious.UseVisualStyleBackColor = true;
			this.buttonPrevious.Click += new System.EventHandler(this.buttonPreviousClick);
			// 
			// buttonSaveProgress
			// 
			this.buttonSaveProgress.Location = new System.Drawing.Point(232, 207);
			this.buttonSaveProgress.Name = "buttonSaveProgress";
			this.buttonSaveProgress.Size = new System.Drawing.Size(196, 26);
			this.buttonSaveProgress.TabIndex = 3;
			this.buttonSaveProgress.Text = "Enregistrer progression";
			this.buttonSaveProgress.UseVisualStyleBackColor = true;
			this.buttonSaveProgress.Click += new System.EventHandler(this.buttonSaveProgressClick);
			// 
			// labelTimer
			// 
			this.labelTimer.AutoSize = true;
			this.labelTimer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelTimer.Location = new System.Drawing.Point(7, 9);
			this.labelTimer.Name = "labelTimer";
			this.labelTimer.Size = new System.Drawing.Size(88, 13);
			this.labelTimer.TabIndex = 4;
			this.labelTimer.Text = "Temps : 00:00";
			// 
			// labelWordsLeft
			// 
			this.labelWordsLeft.AutoSize = true;
			this.labelWordsLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelWordsLeft.Location = new System.Drawing.Point(152, 9);
			this.labelWordsLeft.Name = "labelWordsLeft";
			this.labelWordsLeft.Size = new System.Drawing.Size(102, 13);
			this.labelWordsLeft.TabIndex = 5;
			this.labelWordsLeft.Text = "Mots restants : 0";
			// 
			// labelMode
			// 
			this.labelMode.AutoSize = true;
			this.labelMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelMode.Location = new System.Drawing.Point(296, 9);
			this.labelMode.Name = "labelMode";
			this.labelMode.Size = new System.Drawing.Size(89, 13);
			this.labelMode.TabIndex = 6;
			this.labelMode.Text = "Mode actuel : ";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.labelSavedFR);
			this.groupBox1.Controls.Add(this.labelSavedJP);
			this.groupBox1.Controls.Add(this.buttonSaveFrText);
			this.groupBox1.Controls.Add(this.buttonSaveJpText);
			this.groupBox1.Controls.Add(this.buttonEdition);
			this.groupBox1.Controls.Add(this.buttonOpenDico);
			this.groupBox1.Controls.Add(this.buttonPrevious);
			this.groupBox1.Controls.Add(this.buttonSave);
			this.groupBox1.Controls.Add(this.buttonView);
			this.groupBox1.Controls.Add(this.labelFr);
			this.groupBox1.Controls.Add(this.labelJp);
			this.groupBox1.Controls.Add(this.textBoxFr);
			this.groupBox1.Controls.Add(this.textBoxJp);
			this.groupBox1.Location = new System.Drawing.Point(9, 71);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(419, 121);
			this.groupBox1.TabIndex = 7;
			this.groupBox1.TabStop = false;
			// 
			// labelSavedFR
			// 
			this.labelSavedFR.AutoSize = true;
			this.labelSavedFR.BackColor = System.Drawing.Color.White;
			this.labelSavedFR.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelSavedFR.Location = new System.Drawing.Point(285, 62);
			this.labelSavedFR.Name = "labelSavedFR";
			this.labelSavedFR.Size = new System.Drawing.Size(106, 24);
			this.labelSavedFR.TabIndex = 6;
			this.labelSavedFR.Text = "Enregistré";
			this.labelSavedFR.Visible = false;
			// 
			// labelSavedJP
			// 
			this.labelSavedJP.AutoSize = true;
			this.labelSavedJP.BackColor = System.Drawing.Color.White;
			this.labelSavedJP.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelSavedJP.Location = new System.Drawing.Point(43, 62);
			this.labelSavedJP.Name = "labelSavedJP";
			this.labelSavedJP.Size = new System.Drawing.Size(106, 24);
			this.labelSavedJP.TabIndex = 6;
			this.labelSavedJP.Text = "Enregistré";
			this.labelSavedJP.Visible = false;
			// 
			// buttonSaveFrText
			// 
			this.buttonSaveFrText.Enabled = false;
			this.buttonSaveFrText.Image = ((System.Drawing.Image)(resources.GetObject("buttonSaveFrText.Image")));
			this.buttonSaveFrText.Location = new System.Drawing.Point(390, 89);
			this.buttonSaveFrText.Name = "buttonSaveFrText";
			this.buttonSaveFrText.Size = new System.Drawing.Size(20, 20);
			this.buttonSaveFrText.TabIndex = 5;
			this.buttonSaveFrText.UseVisualStyleBackColor = true;
			this.buttonSaveFrText.Click += new System.EventHandler(this.buttonSaveFrTextClick);
			// 
			// buttonSaveJpText
			// 
			this.buttonSaveJpText.Enabled = false;
			this.buttonSaveJpText.Image = ((System.Drawing.Image)(resources.GetObject("buttonSaveJpText.Image")));
			this.buttonSaveJpText.Location = new System.Drawing.Point(148, 89);
			this.buttonSaveJpText.Name = "buttonSaveJpText";
			this.buttonSaveJpText.Size = new System.Drawing.Size(20, 20);
			this.buttonSaveJpText.TabIndex = 5;
			this.buttonSaveJpText.UseVisualStyleBackColor = true;
			this.buttonSaveJpText.Click += new System.EventHandler(this.buttonSaveJpTextClick);
			// 
			// buttonEdition
			// 
			this.buttonEdition.Location = new System.Drawing.Point(174, 11);
			this.buttonEdition.Name = "buttonEdition";
			this.buttonEdition.Size = new System.Drawing.Size(70, 22);
			this.buttonEdition.TabIndex = 4;
			this.buttonEdition.Text = "Editer";
			this.buttonEdition.UseVisualStyleBackColor = true;
			this.buttonEdition.Click += new System.EventHandler(this.buttonEditionClick);
			// 
			// buttonOpenDico
			// 
			this.buttonOpenDico.Image = ((System.Drawing.Image)(resources.GetObject("buttonOpenDico.Image")));
			this.buttonOpenDico.Location = new System.Drawing.Point(63, 11);
			this.buttonOpenDico.Name = "buttonOpenDico";
			this.buttonOpenDico.Size = new System.Drawing.Size(22, 13);
			this.buttonOpenDico.TabIndex = 3;
			this.toolTipOpenDico.SetToolTip(this.buttonOpenDico, "Ouvrir dans le dictionnaire \"http://www.dictionnaire-japonais.com/\" ");
			this.buttonOpenDico.UseVisualStyleBackColor = true;
			this.buttonOpenDico.Click += new System.EventHandler(this.buttonOpenDicoClick);
			// 
			// buttonActiveDefilement
			// 
			this.buttonActiveDefilement.Location = new System.Drawing.Point(137, 36);
			this.buttonActiveDefilement.Name = "buttonActiveDefilement";
			this.buttonActiveDefilement.Size = new System.Drawing.Size(72, 23);
			this.buttonActiveDefilement.TabIndex = 8;
			this.buttonActiveDefilement.Text = "Activer";
			this.buttonActiveDefilement.UseVisualStyleBackColor = true;
			this.buttonActiveDefilement.Click += new System.EventHandler(this.buttonActiveDefilement_Click);
			// 
			// labelDefilement
			// 
			this.labelDefilement.AutoSize = true;
			this.labelDefilement.Location = new System.Drawing.Point(7, 41);
			this.labelDefilement.Name = "labelDefilement";
			this.labelDefilement.Size = new System.Drawing.Size(124, 13);
			this.labelDefilement.TabIndex = 9;
			this.labelDefilement.Text = "Défilement automatique :";
			// 
			// trackBarDefilement
			// 
			this.trackBarDefilement.Enabled = false;
			this.trackBarDefilement.Location = new System.Drawing.Point(227, 34);
			this.trackBarDefilement.Maximum = 40;
			this.trackBarDefilement.Name = "trackBarDefilement";
			this.trackBarDefilement.Size = new System.Drawing.Size(185, 42);
			this.trackBarDefilement.TabIndex = 10;
			this.trackBarDefilement.Scroll += new System.EventHandler(this.trackBarDefilement_Scroll);
			// 
			// labelMoins
			// 
			this.labelMoins.AutoSize = true;
			this.labelMoins.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelMoins.Location = new System.Drawing.Point(215, 39);
			this.labelMoins.Name = "labelMoins";
			this.labelMoins.Size = new System.Drawing.Size(14, 20);
			this.labelMoins.TabIndex = 11;
			this.labelMoins.Text = "-";
			// 
			// labelPlus
			// 
			this.labelPlus.AutoSize = true;
			this.labelPlus.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelPlus.Location = new System.Drawing.Point(418, 39);
			this.labelPlus.Name = "labelPlus";
			this.labelPlus.Size = new System.Drawing.Size(18, 20);
			this.labelPlus.TabIndex = 11;
			this.labelPlus.Text = "+";
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(440, 251);
			this.Controls.Add(this.labelPlus);
			this.Controls.Add(this.labelMoins);
			this.Controls.Add(this.trackBarDefilement);
			this.Controls.Add(this.labelDefilement);
			this.Controls.Add(this.buttonActiveDefilement);
			this.Controls.Add(this.buttonSaveProgress);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buttonChange);
			this.Controls.Add(this.labelMode);
			this.Controls.Add(this.labelWordsLeft);
			this.Controls.Add(this.labelTimer);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Form1";
			this.Text = "TestVocab";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBarDefilement)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void trackBarDefilement_Scroll(object sender, System.EventArgs e)
		{
			// Maps the slider's 0 to 40 onto a shorter interval as the value rises. Value 0 gives
			// 435000/60 = 7250 ms, value 20 gives 235000/60 = 3916 ms, and value 40 gives 35000/60
			// = 583 ms after integer division.
			timerDefilement.Interval = (445000 - (trackBarDefilement.Value*10000 + 10000))/60;
		}

		private void buttonActiveDefilement_Click(object sender, System.EventArgs e)
		{

			// The track bar only accepts input while auto-advance runs.
			if(isDefilement){
				buttonActiveDefilement.Text = "Activer";
				trackBarDefilement.Enabled = false;
				isDefilement = false;
				timerDefilement.Stop();
			}else{
				buttonActiveDefilement.Text = "Desactiver";
				trackBarDefilement.Enabled = true;
				timerDefilement.Start();
				isDefilement = true;
			}

		}

		private void buttonSaveFrTextClick(object sender, System.EventArgs e)
		{
			// Saves the entry currently displayed, which may be one browsed back to through
			// history, not the newest word.
			Vocab v = (Vocab)vocabALOld.ToArray().GetValue(vocabALOld.Count-1-history);
			this.saveLigne(v.ligne,"fr");
		}

		private void buttonSaveJpTextClick(object sender, System.EventArgs e){
			Vocab v = (Vocab)vocabALOld.ToArray().GetValue(vocabALOld.Count-1-history);
			this.saveLigne(v.ligne,"jp");
		}
		//Edition du fichier source
		private void buttonEditionClick(object sender, System.EventArgs e){
			if(edition == 0){
				edition = 1;
				buttonEdition.Text = "Quit Edition";
				// Only sides that are visible become savable.
				if(textBoxJp.Visible){
					buttonSaveJpText.Enabled = true;
				}
				if(textBoxFr.Visible){
					buttonSaveFrText.Enabled = true;
				}
			}else{
				edition = 0;
				buttonEdition.Text = "Editer";
				
				// Leaving edit mode reloads the entry currently shown from the history, which
				// discards unsaved changes in the boxes and keeps the saved ones.
				Vocab v = (Vocab)vocabALOld.ToArray().GetValue(vocabALOld.Count-1-history);
				setTextBoxes(v.fr, v.jp);

				buttonSaveJpText.Enabled = false;
				buttonSaveFrText.Enabled = false;
			}


		}
		private void buttonOpenDicoClick(object sender, System.EventArgs e)
		{
			if(!OpenDictionnary(textBoxJp.Text)){
				MessageBox.Show("Le mot n'a pas été trouvé ...");
			}
		}

		private void textBoxJpTextChanged(object sender, System.EventArgs e)
		{
			// Outside edit mode any typing is undone by copying the reference text back, which
			// keeps the box effectively read-only.
			if(edition == 0){
				textBoxJp.Text = textJp;
			}
		}

		private void textBoxFrTextChanged(object sender, System.EventArgs e)
		{
			if(edition == 0){
				textBoxFr.Text = textFr;
			}
		}

		private void buttonSaveProgressClick(object sender, System.EventArgs e)
		{
			// The clock is paused while the modal dialog is open, so time spent choosing a file is
			// not counted.
			timerClock.Stop();
			//Save File Dialog stuff
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			//Filter only allows to to .txt (Text file)
			//and cvs (excel parsable comma separated files) files
			saveFileDialog.Filter = "Text Files (*.txt)|*.txt|CSV Files (*.csv)|*.csv";
			saveFileDialog.DefaultExt = ".txt";
			// The lists and config.cfg are read relative to the working folder, which the dialog must not change.
			saveFileDialog.RestoreDirectory = true;
			if (saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				//try to save the file
				try
				{
					using(StreamWriter sr = new StreamWriter(saveFileDialog.FileName, false, System.Text.Encoding.UTF8)){
					
						//Sauvegarde du temps ecoulé
						sr.WriteLine("###time,"+seconds);

						// vocabAL still contains the word on screen, because it is only removed
						// when the next word is drawn, so that word is written as well.
						for(int cmp = 0; cmp < vocabAL.Count;cmp++){
							Vocab v = (Vocab)vocabAL.ToArray().GetValue(cmp);
							sr.WriteLine( v.jp+","+v.fr);
						}
						sr.Close();
						sr.Dispose();
					}
				}
				catch
				{
					MessageBox.Show("Une erreur s'est produite lors de la sauvegarde");
				}
			}
			timerClock.Start();
		}

		
		private void buttonPreviousClick(object sender, System.EventArgs e)
		{
			buttonSave.Enabled = true;
			if(edition == 1){
				buttonSaveFrText.Enabled = true;
				buttonSaveJpText.Enabled = true;
			}
			// Moves one entry back only while an older one exists. With 3 entries, history goes 0
			// to 1 (index 1), then 1 to 2 (index 0), then stays at 2.
			if(vocabALOld.Count > 1+history){
				history ++;
				
				Vocab v = (Vocab)vocabALOld.ToArray().GetValue(vocabALOld.Count-1-history);
				textFr = v.fr;
				textJp = v.jp;
				textBoxFr.Text = textFr;
				textBoxJp.Text = textJp;
				textBoxFr.Visible = true;
				textBoxJp.Visible = true;
				buttonView.Text = "Suivant";
			}
		}

		private void buttonSaveClick(object sender, System.EventArgs e)
		{

			string frFR = "***";
			string jpFR = "***";
			bool find = false;

			// Without an existing output file the scan is skipped, find stays false, and the
			// append below creates the file.
			if(File.Exists(ProgConf.outputFile))
			using(StreamReader sr = new StreamReader(ProgConf.outputFile, System.Text.Encoding.UTF8)){
				string line;
				line = sr.ReadLine();
				while(line != null){
					frFR = "***";
					jpFR = "***";
					// A match on either side counts as a duplicate. A line without a comma makes
					// entries[1] throw; that is caught, so frFR stays "***".
					string[] entries = line.Split(',');
					jpFR = entries[0];
					try{
						frFR = entries[1];
					}catch{}
					if(jpFR.Equals(textBoxJp.Text) || frFR.Equals(textBoxFr.Text)){
						find = true;
						break;
					}
					line = sr.ReadLine();
				}
				sr.Close();
				sr.Dispose();
			}

			if(find){
				DialogResult dialogRb = MessageBox.Show("Le mot est déjà présent dans la liste critique, voulez vous quand même le rajouter ?","",MessageBoxButtons.YesNo);
				if(dialogRb.Equals(DialogResult.Yes)){
					using(StreamWriter sr2 = new StreamWriter(ProgConf.outputFile, true, System.Text.Encoding.UTF8)){
						sr2.WriteLine(textBoxJp.Text+","+textBoxFr.Text);
						sr2.Close();
						sr2.Dispose();
					}
				}
			}else{
				using(StreamWriter sr2 = new StreamWriter(ProgConf.outputFile, true, System.Text.Encoding.UTF8)){
					sr2.WriteLine(textBoxJp.Text+","+textBoxFr.Text);
					sr2.Close();
					sr2.Dispose();
				}
			}
		}

		private void buttonChangeClick(object sender, System.EventArgs e)
		{
			string txtbtn = "";
			// While browsing history both sides stay visible. At history 0 only the new prompt
			// side is shown, and the button returns to "Voir".
			if(mode.Equals("jp")){
				labelMode.Text = "Mode actuel : "+ProgConf.lang2;
				if(history != 0){
					textBoxJp.Visible = true;
					textBoxFr.Visible = true;
					if(edition == 1){
						buttonSaveJpText.Enabled = true;
					   	buttonSaveFrText.Enabled = true;
					}
					txtbtn = "Suivant";
				}else{
					textBoxJp.Visible = false;
					textBoxFr.Visible = true;
					if(edition == 1){
						buttonSaveJpText.Enabled = false;
						buttonSaveFrText.Enabled = true;
					}
					txtbtn = "Voir";
				}
				mode = "fr";

				if(textBoxFr.Visible){
					buttonView.Text = txtbtn;
				}
			}else{
				labelMode.Text = "Mode actuel : "+ProgConf.lang1;
				if(history != 0){
					textBoxJp.Visible = true;
					textBoxFr.Visible = true;
					if(edition == 1){
						buttonSaveJpText.Enabled = true;
						buttonSaveFrText.Enabled = true;
					}
					txtbtn = "Suivant";
				}else{
					textBoxJp.Visible = true;
					textBoxFr.Visible = false;
					if(edition == 1){
						buttonSaveJpText.Enabled = true;
						buttonSaveFrText.Enabled = false;
					}
					txtbtn = "Voir";
				}
				mode = "jp";
				if(textBoxJp.Visible){
					buttonView.Text = txtbtn;
				}
			}
		}

		private void buttonViewClick(object sender, System.EventArgs e)
		{
			if(buttonView.Text.Equals("Suivant")){
				buttonSave.Enabled = true;
			}
			// Stopping and restarting makes a manual step begin a full auto-advance interval
			// again.
			timerDefilement.Stop();
			if(isDefilement){
				timerDefilement.Start();
			}

			if(history == 0){
				//Voir vientd'être activé
				bool done = false;
				if(mode.Equals("jp")&& !textBoxFr.Visible && !done){
					textBoxFr.Visible = true;
					if(edition == 1){
						buttonSaveFrText.Enabled = true;
					}
					
					buttonView.Text = "Suivant";
					done = true;
					lastState = "Shown";
				}

				if(mode.Equals("fr")&& !textBoxJp.Visible && !done){
					textBoxJp.Visible = true;
					if(edition == 1){
						buttonSaveJpText.Enabled = true;
					}

					buttonView.Text = "Suivant";
					done = true;
					lastState = "Shown";
				}

				//Suivant vient d'être activé
				if(mode.Equals("jp")&& textBoxFr.Visible && !done){
					LoadNewTexts();
					
					buttonSave.Enabled = true;
					textBoxFr.Visible = false;
					if(edition == 1){
						buttonSaveJpText.Enabled = true;
						buttonSaveFrText.Enabled = false;
					}
					buttonView.Text = "Voir";
					done = true;
					lastState = "Hidden";
				}

				if(mode.Equals("fr")&& textBoxJp.Visible && !done){
					LoadNewTexts();
					
					buttonSave.Enabled = true;
					textBoxJp.Visible = false;
					if(edition == 1){
						buttonSaveJpText.Enabled = false;
						buttonSaveFrText.Enabled = true;
					}
					buttonView.Text = "Voir";
					done = true;
					lastState = "Hidden";
					// Ends the click here, after the new word is loaded and its answer hidden.
					return;
				}
			}else{
				history -- ;

				Vocab v = (Vocab)vocabALOld.ToArray().GetValue(vocabALOld.Count-1-history);
				textFr = v.fr;
				textJp = v.jp;
				textBoxFr.Text = textFr;
				textBoxJp.Text = textJp;

				if(history == 0){
					if(lastState.Equals("Shown")){
						textBoxFr.Visible = true;
						textBoxJp.Visible = true;
						if(edition == 1){
							buttonSaveJpText.Enabled = true;
							buttonSaveFrText.Enabled = true;
						}
						buttonView.Text = "Suivant";
					}else{
						buttonView.Text = "Voir";
						if(mode.Equals("jp")){
							textBoxJp.Visible = true;
							textBoxFr.Visible = false;
							if(edition == 1){
								buttonSaveJpText.Enabled = true;
								buttonSaveFrText.Enabled = false;
							}
						}else{
							textBoxJp.Visible = false;
							textBoxFr.Visible = true;
							if(edition == 1){
								buttonSaveJpText.Enabled = false;
								buttonSaveFrText.Enabled = true;
							}
						}
					}
				}
			}
		
		}

	}
}
