/*
 * Dialog form that shows fixed labels and closes itself when its OK button is clicked. The
 * constructor builds the controls through InitializeComponent, and Dispose releases the component
 * container before handing off to the base form.
 */
namespace Serial_Port_Test_5
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// Summary description for About.
    /// </summary>
    public partial class About : System.Windows.Forms.Form
	{
  	  private System.Windows.Forms.Button oKButton;

      private System.Windows.Forms.Label label1;
      private System.Windows.Forms.Label label2;
      private System.Windows.Forms.Label label3;
      private System.Windows.Forms.Label label4;
      private System.Windows.Forms.Label label7;
      private System.Windows.Forms.Label label6;
      private System.Windows.Forms.Label label16;
      /// <summary>
      /// Required designer variable.
      /// </summary>
		private System.ComponentModel.Container components = null;

		public About()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		/// <summary>
		/// The container is disposed only on an explicit dispose (disposing true), and only if it
		/// was created; it stays null when no container-managed components exist.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void oKButton_Click(object sender, System.EventArgs e)
		{
			Close();
		}

    private void label3_Click(object sender, System.EventArgs e)
    {
    }
  }
}
