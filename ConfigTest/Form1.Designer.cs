namespace ConfigTest
{
    partial class Form1 {
            /// <summary>
            /// Variable nécessaire au concepteur.
            /// </summary>
            private System.ComponentModel.IContainer components = null;
    
            /// <summary>
            /// Nettoyage des ressources utilisées.
            /// </summary>
            /// <param name="disposing">true si les ressources managées doivent être supprimées ; otherwise, false.</param>
            protected override void Dispose(bool disposing)
            {
                if (disposing && (components != null)) {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
    
            #region Code généré par le Concepteur Windows Form
    
            /// <summary>
            /// méthode pour la prise en charge du concepteur - ne modifiez pas
            /// le contenu de cette méthode avec l'éditeur de code.
            /// </summary>
            private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.labelInputFile = new System.Windows.Forms.Label();
            this.labelOutputFile = new System.Windows.Forms.Label();
            this.labelLang1 = new System.Windows.Forms.Label();
            this.labelLang2 = new System.Windows.Forms.Label();
            this.TextBoxInputFile = new System.Windows.Forms.TextBox();
            this.TextBoxOutputFile = new System.Windows.Forms.TextBox();
            this.TextBoxLang1 = new System.Windows.Forms.TextBox();
            this.TextBoxLang2 = new System.Windows.Forms.TextBox();
            this.buttonBrowseInputFile = new System.Windows.Forms.Button();
            this.buttonBrowseOutputFile = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelInputFile
            // 
            this.labelInputFile.AutoSize = true;
            this.labelInputFile.Location = new System.Drawing.Point(50, 9);
            this.labelInputFile.Name = "labelInputFile";
            this.labelInputFile.Size = new System.Drawing.Size(150, 13);
            this.labelInputFile.TabIndex = 0;
            this.labelInputFile.Text = "Liste de vocabulaire à charger";
            // 
            // labelOutputFile
            // 
            this.labelOutputFile.AutoSize = true;
            this.labelOutputFile.Location = new System.Drawing.Point(51, 48);
            this.labelOutputFile.Name = "labelOutputFile";
            this.labelOutputFile.Size = new System.Drawing.Size(149, 26);
            this.labelOutputFile.TabIndex = 0;
            this.labelOutputFile.Text = "Liste de vocabulaire pour\r\nsauvegarder les mots critiques";
            this.labelOutputFile.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelLang1
            // 
            this.labelLang1.AutoSize = true;
            this.labelLang1.Location = new System.Drawing.Point(12, 106);
            this.labelLang1.Name = "labelLang1";
            this.labelLang1.Size = new System.Drawing.Size(52, 13);
            this.labelLang1.TabIndex = 0;
            this.labelLang1.Text = "Langue 1";
            // 
            // labelLang2
            // 
            this.labelLang2.AutoSize = true;
            this.labelLang2.Location = new System.Drawing.Point(12, 132);
            this.labelLang2.Name = "labelLang2";
            this.labelLang2.Size = new System.Drawing.Size(52, 13);
            this.labelLang2.TabIndex = 0;
            this.labelLang2.Text = "Langue 2";
            // 
            // TextBoxInputFile
            // 
            this.TextBoxInputFile.Location = new System.Drawing.Point(13, 25);
            this.TextBoxInputFile.Name = "TextBoxInputFile";
            this.TextBoxInputFile.Size = new System.Drawing.Size(148, 20);
            this.TextBoxInputFile.TabIndex = 1;
            // 
            // TextBoxOutputFile
            // 
            this.TextBoxOutputFile.Location = new System.Drawing.Point(13, 77);
            this.TextBoxOutputFile.Name = "TextBoxOutputFile";
            this.TextBoxOutputFile.Size = new System.Drawing.Size(148, 20);
            this.TextBoxOutputFile.TabIndex = 1;
            // 
            // TextBoxLang1
            // 
            this.TextBoxLang1.Location = new System.Drawing.Point(68, 103);
            this.TextBoxLang1.Name = "TextBoxLang1";
            this.TextBoxLang1.Size = new System.Drawing.Size(186, 20);
            this.TextBoxLang1.TabIndex = 1;
            // 
            // TextBoxLang2
            // 
            this.TextBoxLang2.Location = new System.Drawing.Point(68, 129);
            this.TextBoxLang2.Name = "TextBoxLang2";
            this.TextBoxLang2.Size = new System.Drawing.Size(186, 20);
            this.TextBoxLang2.TabIndex = 1;
            // 
            // buttonBrowseInputFile
            // 
            this.buttonBrowseInputFile.Location = new System.Drawing.Point(167, 23);
            this.buttonBrowseInputFile.Name = "buttonBrowseInputFile";
            this.buttonBrowseInputFile.Size = new System.Drawing.Size(87, 22);
            this.buttonBrowseInputFile.TabIndex = 2;
            this.buttonBrowseInputFile.Text = "Explorer ...";
            this.buttonBrowseInputFile.UseVisualStyleBackColor = true;
            this.buttonBrowseInputFile.Click += new System.EventHandler(this.buttonBrowseInputFileClick);
            // 
            // buttonBrowseOutputFile
            // 
            this.buttonBrowseOutputFile.Location = new System.Drawing.Point(167, 77);
            this.buttonBrowseOutputFile.Name = "buttonBrowseOutputFile";
            this.buttonBrowseOutputFile.Size = new System.Drawing.Size(87, 22);
            this.buttonBrowseOutputFile.TabIndex = 2;
            this.buttonBrowseOutputFile.Text = "Explorer ...";
            this.buttonBrowseOutputFile.UseVisualStyleBackColor = true;
            this.buttonBrowseOutputFile.Click += new System.EventHandler(this.buttonBrowseOutputFileClick);
            // 
            // buttonSave
            // 
            this.buttonSave.Location = new System.Drawing.Point(13, 155);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(241, 23);
            this.buttonSave.TabIndex = 3;
            this.buttonSave.Text = "Sauvegarder";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSaveClick);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(266, 186);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonBrowseOutputFile);
            this.Controls.Add(this.buttonBrowseInputFile);
            this.Controls.Add(this.TextBoxLang2);
            this.Controls.Add(this.TextBoxLang1);
            this.Controls.Add(this.TextBoxOutputFile);
            this.Controls.Add(this.TextBoxInputFile);
            this.Controls.Add(this.labelLang2);
            this.Controls.Add(this.labelLang1);
            this.Controls.Add(this.labelOutputFile);
            this.Controls.Add(this.labelInputFile);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form1";
            this.Text = "Configuration de TestVocab";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    #endregion
    
    private System.Windows.Forms.Label labelInputFile;
    private System.Windows.Forms.Label labelOutputFile;
    private System.Windows.Forms.Label labelLang1;
    private System.Windows.Forms.Label labelLang2;
    private System.Windows.Forms.TextBox TextBoxInputFile;
    private System.Windows.Forms.TextBox TextBoxOutputFile;
    private System.Windows.Forms.TextBox TextBoxLang1;
    private System.Windows.Forms.TextBox TextBoxLang2;
		private System.Windows.Forms.Button buttonBrowseInputFile;
		private System.Windows.Forms.Button buttonBrowseOutputFile;
		private System.Windows.Forms.Button buttonSave;
	}
}
