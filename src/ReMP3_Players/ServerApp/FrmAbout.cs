/*
 * Fixed-size dialog; its version text is read from ConfigInfo.appVersion once, when it is
 * constructed.
 */
using System;
using System.Windows.Forms;

namespace syviLia.ServerApp
{
	///The About dialog: the program's name and version.
	public class FrmAbout : Form
	{
		private Label oLblName;
		private Label oLblVersion;
		private Button oBtnOK;

		public FrmAbout()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.oLblName = new Label();
			this.oLblVersion = new Label();
			this.oBtnOK = new Button();
			this.oLblName.SetBounds(20, 20, 260, 20);
			this.oLblName.Text = "Re-MP3 : The Remote MP3 Player";
			this.oLblVersion.SetBounds(20, 50, 260, 20);
			this.oLblVersion.Text = "Version " + ConfigInfo.appVersion;
			this.oBtnOK.SetBounds(110, 85, 80, 25);
			this.oBtnOK.Text = "OK";
			this.oBtnOK.DialogResult = DialogResult.OK;
			this.AcceptButton = this.oBtnOK;
			this.ClientSize = new System.Drawing.Size(300, 125);
			this.Controls.AddRange(new Control[] { this.oLblName, this.oLblVersion, this.oBtnOK });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "About Re-MP3";
		}
	}
}
