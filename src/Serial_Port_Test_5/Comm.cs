/*
 * Dialog that picks a COM port and opens or closes the serial stream shared in Form1.ss. Comm_Load
 * restores the selection and button states from Form1's static records. The open and close
 * handlers toggle the buttons, status text and port box together. The OK button writes the records
 * back, so the next load shows the real state.
 */
namespace Serial_Port_Test_5
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using NorreRex.IO.SerialStream;

	/// <summary>
	/// Summary description for Comm.
	/// </summary>
	public class Comm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button portCloseButton;
		private System.Windows.Forms.TextBox portStatusTextBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label CommPort;
		private System.Windows.Forms.ComboBox comPortSelect;
		private System.Windows.Forms.Button portOpenButton;
     	private System.Windows.Forms.Button closeCommButton;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Comm()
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
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.portCloseButton = new System.Windows.Forms.Button();
			this.portStatusTextBox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.portOpenButton = new System.Windows.Forms.Button();
			this.CommPort = new System.Windows.Forms.Label();
			this.comPortSelect = new System.Windows.Forms.ComboBox();
			this.closeCommButton = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.BackColor = System.Drawing.SystemColors.Control;
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
			this.portCloseButton,
			this.portStatusTextBox,
			this.label2,
			this.portOpenButton,
			this.CommPort,
			this.comPortSelect});
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.groupBox1.Location = new System.Drawing.Point(32, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(136, 216);
			this.groupBox1.TabIndex = 13;
			this.groupBox1.TabStop = false;
			// 
			// portCloseButton
			// 
			this.portCloseButton.Enabled = false;
			this.portCloseButton.Location = new System.Drawing.Point(32, 120);
			this.portCloseButton.Name = "portCloseButton";
			this.portCloseButton.Size = new System.Drawing.Size(72, 23);
			this.portCloseButton.TabIndex = 7;
			this.portCloseButton.Text = "Close";
			this.portCloseButton.Click += new System.EventHandler(this.portCloseButton_Click);
			// 
			// portStatusTextBox
			// 
			this.portStatusTextBox.BackColor = System.Drawing.Color.White;
			this.portStatusTextBox.Cursor = System.Windows.Forms.Cursors.No;
			this.portStatusTextBox.Location = new System.Drawing.Point(32, 176);
			this.portStatusTextBox.Name = "portStatusTextBox";
			this.portStatusTextBox.ReadOnly = true;
			this.portStatusTextBox.Size = new System.Drawing.Size(72, 20);
			this.portStatusTextBox.TabIndex = 6;
			this.portStatusTextBox.Text = "Closed";
			this.portStatusTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(40, 160);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 16);
			this.label2.TabIndex = 5;
			this.label2.Text = "Port Status";
			// 
			// portOpenButton
			// 
			this.portOpenButton.Location = new System.Drawing.Point(32, 80);
			this.portOpenButton.Name = "portOpenButton";
			this.portOpenButton.Size = new System.Drawing.Size(72, 23);
			this.portOpenButton.TabIndex = 4;
			this.portOpenButton.Text = "Open";
			this.portOpenButton.Click += new System.EventHandler(this.portOpenButton_Click);
			// 
			// CommPort
			// 
			this.CommPort.Location = new System.Drawing.Point(32, 24);
			this.CommPort.Name = "CommPort";
			this.CommPort.Size = new System.Drawing.Size(64, 16);
			this.CommPort.TabIndex = 2;
			this.CommPort.Text = "Comm Port";
			//
			// comPortSelect
			//
			this.comPortSelect.Items.AddRange(new object[] {
															"COM1",
															"COM2",
															"COM3",
															"COM4"});
			this.comPortSelect.Location = new System.Drawing.Point(32, 40);
			this.comPortSelect.Name = "comPortSelect";
			this.comPortSelect.Size = new System.Drawing.Size(72, 21);
			this.comPortSelect.TabIndex = 0;
			this.comPortSelect.Text = "COM1";
			//
			// closeCommButton
			//
			this.closeCommButton.Location = new System.Drawing.Point(64, 248);
			this.closeCommButton.Name = "closeCommButton";
			this.closeCommButton.TabIndex = 14;
			this.closeCommButton.Text = "OK";
			this.closeCommButton.Click += new System.EventHandler(this.closeCommButton_Click);
			// 
			// Comm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(194, 296);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
			this.closeCommButton,
			this.groupBox1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "Comm";
			this.Text = "Comm Port";
			this.Load += new System.EventHandler(this.Comm_Load);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void Comm_Load(object sender, System.EventArgs e) 
		{
			// An index of -1 clears the selection; a value below -1 or past the four listed ports
			// throws.
			comPortSelect.SelectedIndex = Form1.comPortSelectRecord;

			// 0 means closed; any other value shows the port as open and locks the port choice.
			if(Form1.portOpenClosedRecord == 0)
			{
				//Disable button
				portCloseButton.Enabled = false;
				//Enable button
				portOpenButton.Enabled = true;

				portStatusTextBox.Text = "Closed";
				comPortSelect.Enabled = true;
			}
			else
			{
				//Disable button
				portOpenButton.Enabled = false;
				//Enable button
				portCloseButton.Enabled = true;

				portStatusTextBox.Text = "Open";
				comPortSelect.Enabled = false;
			}
		}

		private void portOpenButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				//Open port
				Form1.ss.Open(comPortSelect.Text);
			}
			catch (Exception ex)
			{
				MessageBox.Show("Error: " + ex.Message);
				// Returning here leaves the buttons and status untouched, so the form still shows
				// the port as closed.
				return;
			}

			//Set port settings
			Form1.ss.SetPortSettings(115200u, NorreRex.IO.SerialStream.FlowControl.None, NorreRex.IO.SerialStream.Parity.None);
			portOpenButton.Enabled = false;
			//Enable button
			portCloseButton.Enabled = true;
			
			portStatusTextBox.Text = "Open";
			comPortSelect.Enabled = false;
			
		}

		private void portCloseButton_Click(object sender, System.EventArgs e)
		{

			//Close port
			Form1.ss.Close();
			portOpenButton.Enabled = true;
			//Disable button
			portCloseButton.Enabled = false;
			
			portStatusTextBox.Text = "Closed";
			comPortSelect.Enabled = true;

		}

		private void closeCommButton_Click(object sender, System.EventArgs e)
		{
			// The combo box is editable and Open uses its Text, so a typed port name gives an
			// index of -1 here.
			Form1.comPortSelectRecord = comPortSelect.SelectedIndex;

			// The open state is read from the Open button: enabled means closed (0), disabled
			// means open (1).
			if(portOpenButton.Enabled == true)
				Form1.portOpenClosedRecord = 0;
			else
				Form1.portOpenClosedRecord = 1;

			Close();
		}
	}
}
