/*
 * Copies the trace settings held in Form1's static fields, in two ways. FileSaveClass is a
 * serializable snapshot of those fields. The Memory dialog edits two of them, memory depth and
 * trigger position, through combo boxes. On load it selects the stored indices, OK writes the
 * chosen indices back, and Cancel closes without writing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
namespace Serial_Port_Test_5
{
    [Serializable()]
    public class FileSaveClass
    {
        /// <summary>
        /// Field initializers run on each construction, so a new instance captures Form1's values
        /// at that moment and does not follow later changes.
        /// </summary>
        public int memoryDepthRecord = Form1.memoryDepthRecord;
        public int preTrigRecord = Form1.preTrigRecord;
        public int trigModeRecord = Form1.trigModeRecord;
        public int Addrformat = Form1.Addrformat;
        public int trigConfigRecord = Form1.trigConfigRecord;
        public string addressValueRecord = Form1.addressValueRecord;
        public string addressValue7BitRecord = Form1.addressValue7BitRecord;
        public string dataValueRecord = Form1.dataValueRecord;
        public int rDWRValueRecord = Form1.rDWRValueRecord;
        public int triggerOutENRecord = Form1.triggerOutENRecord;
        /// <summary>
        /// The timing fields read Form1's timingCLKPublic and timingTrigPosPublic members.
        /// </summary>
        public string timingCLKRecord = Form1.timingCLKPublic;
        public string timingTrigPosRecord = Form1.timingTrigPosPublic;

        public FileSaveClass()
        {
                    
        }
 
    }
    /// <summary>
    /// Summary description for Memory.
    /// </summary>
    public class Memory : System.Windows.Forms.Form
    {
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox preTrigString;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox memoryDepthString;
        private System.Windows.Forms.Button cancelMemButton;
        private System.Windows.Forms.Button oKMemButton;
       
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public Memory()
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
            this.cancelMemButton = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.preTrigString = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.memoryDepthString = new System.Windows.Forms.ComboBox();
            this.oKMemButton = new System.Windows.Forms.Button();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // cancelMemButton
            // 
            this.cancelMemButton.Location = new System.Drawing.Point(104, 192);
            this.cancelMemButton.Name = "cancelMemButton";
            this.cancelMemButton.TabIndex = 0;
            this.cancelMemButton.Text = "Cancel";
            this.cancelMemButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.label3,
																					this.preTrigString,
																					this.label1,
																					this.memoryDepthString});
            this.groupBox2.Location = new System.Drawing.Point(40, 24);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(112, 144);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Memory";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(16, 88);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(88, 16);
            this.label3.TabIndex = 3;
            this.label3.Text = "Trigger Position";
            // 
            // preTrigString
            // 
            this.preTrigString.Cursor = System.Windows.Forms.Cursors.Default;
            this.preTrigString.Items.AddRange(new object[] {
															   "0%",
															   "25%",
															   "50%",
															   "75%"});
            this.preTrigString.Location = new System.Drawing.Point(32, 104);
            this.preTrigString.Name = "preTrigString";
            this.preTrigString.Size = new System.Drawing.Size(48, 21);
            this.preTrigString.TabIndex = 2;
            this.preTrigString.Text = "50%";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "Memory Depth";
            // 
            // memoryDepthString
            // 
            this.memoryDepthString.Cursor = System.Windows.Forms.Cursors.Default;
            this.memoryDepthString.Items.AddRange(new object[] {
																   "32K",
																   "16K",
																   "8K",
																   "4K",
																   "2K",
																   "1K",
																   "512",
																   "256"});
            this.memoryDepthString.Location = new System.Drawing.Point(32, 48);
            this.memoryDepthString.Name = "memoryDepthString";
            this.memoryDepthString.Size = new System.Drawing.Size(48, 21);
            this.memoryDepthString.TabIndex = 0;
            this.memoryDepthString.Text = "64K";
            // 
            // oKMemButton
            // 
            this.oKMemButton.Location = new System.Drawing.Point(16, 192);
            this.oKMemButton.Name = "oKMemButton";
            this.oKMemButton.TabIndex = 4;
            this.oKMemButton.Text = "OK";
            this.oKMemButton.Click += new System.EventHandler(this.oKMemButton_Click);
            // 
            // Memory
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(194, 240);
            this.ControlBox = false;
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.groupBox2,
																		  this.cancelMemButton,
																		  this.oKMemButton});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "Memory";
            this.Text = "Trace Memory Setup";
            this.Load += new System.EventHandler(this.Memory_Load);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private void Memory_Load(object sender, System.EventArgs e)
        {
            // The stored index replaces the designer's default text and must lie between -1 and
            // the item count minus one, or the assignment throws. For example, 2 selects "8K" here
            // and "50%" below.
            memoryDepthString.SelectedIndex = Form1.memoryDepthRecord;
            preTrigString.SelectedIndex = Form1.preTrigRecord;
        }

        private void cancelButton_Click(object sender, System.EventArgs e)
        {
            // Nothing is written back, so Form1's records keep their previous values.
            this.Close();
        }

        private void oKMemButton_Click(object sender, System.EventArgs e)
        {
            // The indices are stored, not the texts. A typed entry that matches no item leaves
            // SelectedIndex at -1, and that value is stored.
            Form1.memoryDepthRecord = memoryDepthString.SelectedIndex;
            Form1.preTrigRecord = preTrigString.SelectedIndex;
            this.Close();
        }
    }
}
