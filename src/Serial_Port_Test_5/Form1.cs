namespace Serial_Port_Test_5
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Text;
	using System.IO;
	using System.Runtime.Serialization.Formatters.Binary;

	/// <summary>
	/// The main window: its menus open the dialogs, and its text box shows the decoded trace.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// The serial port that the Comm dialog opens and closes.
		/// </summary>
		public static NorreRex.IO.SerialStream.SerialStream ss = new NorreRex.IO.SerialStream.SerialStream();
		// The records the dialogs restore on Load and save on OK; the list indices start at COM1,
		// closed, 32K and 50%.
		public static int comPortSelectRecord = 0;
		public static int portOpenClosedRecord = 0;
		public static int memoryDepthRecord = 0;
		public static int preTrigRecord = 2;
		// The trigger and timing records have no dialog here: only the setup file carries them.
		public static int trigModeRecord;
		public static int Addrformat;
		public static int trigConfigRecord;
		public static int rDWRValueRecord;
		public static int triggerOutENRecord;
		public static string addressValueRecord;
		public static string addressValue7BitRecord;
		public static string dataValueRecord;
		public static string timingCLKPublic;
		public static string timingTrigPosPublic;

		static Form1()
		{
			// A read that waits 3 seconds for the analyzer gives an error, not a frozen window.
			ss.Timeouts = new NorreRex.IO.SerialTimeouts(0, 0, 3000, 0, 0);
		}

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem fileMenuItem;
		private System.Windows.Forms.MenuItem openSetupMenuItem;
		private System.Windows.Forms.MenuItem saveSetupMenuItem;
		private System.Windows.Forms.MenuItem separatorMenuItem;
		private System.Windows.Forms.MenuItem exitMenuItem;
		private System.Windows.Forms.MenuItem setupMenuItem;
		private System.Windows.Forms.MenuItem commMenuItem;
		private System.Windows.Forms.MenuItem memoryMenuItem;
		private System.Windows.Forms.MenuItem traceMenuItem;
		private System.Windows.Forms.MenuItem uploadMenuItem;
		private System.Windows.Forms.MenuItem helpMenuItem;
		private System.Windows.Forms.MenuItem aboutMenuItem;
		private System.Windows.Forms.TextBox traceTextBox;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.fileMenuItem = new System.Windows.Forms.MenuItem();
			this.openSetupMenuItem = new System.Windows.Forms.MenuItem();
			this.saveSetupMenuItem = new System.Windows.Forms.MenuItem();
			this.separatorMenuItem = new System.Windows.Forms.MenuItem();
			this.exitMenuItem = new System.Windows.Forms.MenuItem();
			this.setupMenuItem = new System.Windows.Forms.MenuItem();
			this.commMenuItem = new System.Windows.Forms.MenuItem();
			this.memoryMenuItem = new System.Windows.Forms.MenuItem();
			this.traceMenuItem = new System.Windows.Forms.MenuItem();
			this.uploadMenuItem = new System.Windows.Forms.MenuItem();
			this.helpMenuItem = new System.Windows.Forms.MenuItem();
			this.aboutMenuItem = new System.Windows.Forms.MenuItem();
			this.traceTextBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.fileMenuItem,
			this.setupMenuItem,
			this.traceMenuItem,
			this.helpMenuItem});
			// 
			// fileMenuItem
			// 
			this.fileMenuItem.Index = 0;
			this.fileMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.openSetupMenuItem,
			this.saveSetupMenuItem,
			this.separatorMenuItem,
			this.exitMenuItem});
			this.fileMenuItem.Text = "&File";
			// 
			// openSetupMenuItem
			// 
			this.openSetupMenuItem.Index = 0;
			this.openSetupMenuItem.Text = "&Open Setup...";
			this.openSetupMenuItem.Click += new System.EventHandler(this.openSetupMenuItem_Click);
			// 
			// saveSetupMenuItem
			// 
			this.saveSetupMenuItem.Index = 1;
			this.saveSetupMenuItem.Text = "&Save Setup...";
			this.saveSetupMenuItem.Click += new System.EventHandler(this.saveSetupMenuItem_Click);
			// 
			// separatorMenuItem
			// 
			this.separatorMenuItem.Index = 2;
			this.separatorMenuItem.Text = "-";
			// 
			// exitMenuItem
			// 
			this.exitMenuItem.Index = 3;
			this.exitMenuItem.Text = "E&xit";
			this.exitMenuItem.Click += new System.EventHandler(this.exitMenuItem_Click);
			// 
			// setupMenuItem
			// 
			this.setupMenuItem.Index = 1;
			this.setupMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.commMenuItem,
			this.memoryMenuItem});
			this.setupMenuItem.Text = "&Setup";
			// 
			// commMenuItem
			// 
			this.commMenuItem.Index = 0;
			this.commMenuItem.Text = "&Comm Port...";
			this.commMenuItem.Click += new System.EventHandler(this.commMenuItem_Click);
			// 
			// memoryMenuItem
			// 
			this.memoryMenuItem.Index = 1;
			this.memoryMenuItem.Text = "&Trace Memory...";
			this.memoryMenuItem.Click += new System.EventHandler(this.memoryMenuItem_Click);
			// 
			// traceMenuItem
			// 
			this.traceMenuItem.Index = 2;
			this.traceMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.uploadMenuItem});
			this.traceMenuItem.Text = "&Trace";
			// 
			// uploadMenuItem
			// 
			this.uploadMenuItem.Index = 0;
			this.uploadMenuItem.Text = "&Upload";
			this.uploadMenuItem.Click += new System.EventHandler(this.uploadMenuItem_Click);
			// 
			// helpMenuItem
			// 
			this.helpMenuItem.Index = 3;
			this.helpMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.aboutMenuItem});
			this.helpMenuItem.Text = "&Help";
			// 
			// aboutMenuItem
			// 
			this.aboutMenuItem.Index = 0;
			this.aboutMenuItem.Text = "&About...";
			this.aboutMenuItem.Click += new System.EventHandler(this.aboutMenuItem_Click);
			// 
			// traceTextBox
			// 
			this.traceTextBox.BackColor = System.Drawing.Color.White;
			this.traceTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.traceTextBox.Font = new System.Drawing.Font("Courier New", 8.25F);
			this.traceTextBox.Multiline = true;
			this.traceTextBox.Name = "traceTextBox";
			this.traceTextBox.ReadOnly = true;
			this.traceTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.traceTextBox.TabIndex = 0;
			this.traceTextBox.WordWrap = false;
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(760, 480);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
			this.traceTextBox});
			this.Menu = this.mainMenu1;
			this.Name = "Form1";
			this.Text = "I2C Bus Analyzer";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new Form1());
		}

		private void exitMenuItem_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Writes a snapshot of the records, a FileSaveClass, to the setup file.
		/// </summary>
		public static void SaveSetup(string fileName)
		{
			using (FileStream file = new FileStream(fileName, FileMode.Create))
				new BinaryFormatter().Serialize(file, new FileSaveClass());
		}

		/// <summary>
		/// Reads a setup file back into the records; a file that is not a setup throws and
		/// changes none.
		/// </summary>
		public static void OpenSetup(string fileName)
		{
			FileSaveClass setup;
			using (FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read))
				setup = (FileSaveClass)new BinaryFormatter().Deserialize(file);
			memoryDepthRecord = setup.memoryDepthRecord;
			preTrigRecord = setup.preTrigRecord;
			trigModeRecord = setup.trigModeRecord;
			Addrformat = setup.Addrformat;
			trigConfigRecord = setup.trigConfigRecord;
			addressValueRecord = setup.addressValueRecord;
			addressValue7BitRecord = setup.addressValue7BitRecord;
			dataValueRecord = setup.dataValueRecord;
			rDWRValueRecord = setup.rDWRValueRecord;
			triggerOutENRecord = setup.triggerOutENRecord;
			timingCLKPublic = setup.timingCLKRecord;
			timingTrigPosPublic = setup.timingTrigPosRecord;
		}

		private void openSetupMenuItem_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog dialog = new OpenFileDialog();
			if (dialog.ShowDialog() != DialogResult.OK)
				return;
			try
			{
				OpenSetup(dialog.FileName);
			}
			catch (Exception ex)
			{
				MessageBox.Show("Error: " + ex.Message);
			}
		}

		private void saveSetupMenuItem_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog dialog = new SaveFileDialog();
			if (dialog.ShowDialog() != DialogResult.OK)
				return;
			try
			{
				SaveSetup(dialog.FileName);
			}
			catch (Exception ex)
			{
				MessageBox.Show("Error: " + ex.Message);
			}
		}

		private void commMenuItem_Click(object sender, System.EventArgs e)
		{
			new Comm().ShowDialog();
		}

		private void memoryMenuItem_Click(object sender, System.EventArgs e)
		{
			new Memory().ShowDialog();
		}

		private void aboutMenuItem_Click(object sender, System.EventArgs e)
		{
			new About().ShowDialog();
		}

		/// <summary>
		/// Asks the analyzer for its trace on the port the Comm dialog opened, and shows it decoded.
		/// </summary>
		private void uploadMenuItem_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The request carries the Trace Memory Setup indices: "U02" is 32K and 50%.
				byte[] request = Encoding.ASCII.GetBytes("U" + memoryDepthRecord + preTrigRecord + "\r\n");
				ss.Write(request, 0, request.Length);

				// The answer: the capture's length in hex + "!\r\n", then the capture + "!\r\n".
				string countLine = "";
				while (!countLine.EndsWith("\n"))
					countLine += (char)ss.ReadByte();
				byte[] capture = new byte[Convert.ToInt32(countLine.Trim('!', '\r', '\n'), 16) + 3];
				for (int read = 0; read < capture.Length; )
					read += ss.Read(capture, read, capture.Length - read);

				traceTextBox.Text = TextFormat.i2CTextDecode(Encoding.ASCII.GetString(capture), countLine);
			}
			catch (Exception ex)
			{
				MessageBox.Show("Error: " + ex.Message);
			}
		}
	}
}
