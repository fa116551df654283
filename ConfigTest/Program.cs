/*
 * Runs the configuration form on an STA thread until the form closes.
 */
using System;
using System.Windows.Forms;

namespace ConfigTest{	
	class Program	{				
		[STAThread]	
		static void Main(string[] args)		{			
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);			
			Application.Run(new Form1());		
		}		
	}	
}
