/*
 * Lets a user pick a folder, lists the MP3 files in it and raises addFiles with the full paths of
 * the selected ones. Typing in the text box or choosing a folder with Browse refills the list on
 * every text change. Add joins the current folder text with each selected name. Files are matched
 * by extension regardless of case.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace SYVILIA.MediaLibrary
{
	///The full paths of the files chosen in the library.
	public class AddFilesEventArgs : EventArgs
	{
		/// <summary>
		/// Full paths, built by joining the folder text with each listed file name.
		/// </summary>
		public readonly String[] PlayableFiles;

		public AddFilesEventArgs(String[] playableFiles)
		{
			PlayableFiles = playableFiles;
		}
	}

	///Lists a folder's MP3 files and hands the selected ones on through addFiles.
	public class uctMediaLibrary : UserControl
	{
		public delegate void AddFilesHandler(object sender, AddFilesEventArgs e);
		public event AddFilesHandler addFiles;

		private TextBox oTxtFolder;
		private Button oBtnBrowse;
		private ListBox oLstFiles;
		private Button oBtnAdd;

		public uctMediaLibrary()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.oTxtFolder = new TextBox();
			this.oBtnBrowse = new Button();
			this.oLstFiles = new ListBox();
			this.oBtnAdd = new Button();
			this.oTxtFolder.SetBounds(10, 10, 400, 20);
			this.oTxtFolder.TextChanged += new EventHandler(this.oTxtFolder_TextChanged);
			this.oBtnBrowse.SetBounds(420, 8, 90, 24);
			this.oBtnBrowse.Text = "Browse...";
			this.oBtnBrowse.Click += new EventHandler(this.oBtnBrowse_Click);
			this.oLstFiles.SetBounds(10, 40, 500, 300);
			this.oLstFiles.SelectionMode = SelectionMode.MultiExtended;
			this.oBtnAdd.SetBounds(10, 350, 120, 24);
			this.oBtnAdd.Text = "Add To Player";
			this.oBtnAdd.Click += new EventHandler(this.oBtnAdd_Click);
			this.Controls.AddRange(new Control[] { this.oTxtFolder, this.oBtnBrowse, this.oLstFiles, this.oBtnAdd });
		}

		#region Event Handlers
		private void oBtnBrowse_Click(object sender, EventArgs e)
		{
			using (FolderBrowserDialog oDlg = new FolderBrowserDialog())
			{
				if (oDlg.ShowDialog(this) == DialogResult.OK)
				{
					// Setting Text raises TextChanged, so the file list is refilled from the
					// chosen folder.
					oTxtFolder.Text = oDlg.SelectedPath;
				}
			}
		}

		private void oTxtFolder_TextChanged(object sender, EventArgs e)
		{
			// The list is cleared before the existence check, so a folder that does not exist
			// leaves it empty.
			oLstFiles.Items.Clear();
			if (!Directory.Exists(oTxtFolder.Text))
			{
				return;
			}
			foreach (String sFile in Directory.GetFiles(oTxtFolder.Text))
			{
				// Lower-casing the extension lets "b.MP3" match as well as "a.mp3".
				if (Path.GetExtension(sFile).ToLower() == ".mp3")
				{
					// Only the bare name is listed; the path is rebuilt from the text box when Add
					// is pressed.
					oLstFiles.Items.Add(Path.GetFileName(sFile));
				}
			}
		}

		private void oBtnAdd_Click(object sender, EventArgs e)
		{
			// With nothing selected or no subscriber, no event is raised.
			if (oLstFiles.SelectedItems.Count == 0 || addFiles == null)
			{
				return;
			}
			String[] sFiles = new String[oLstFiles.SelectedItems.Count];
			for (int i = 0; i < sFiles.Length; i++)
			{
				// The list is refilled on each text change, so the listed names always belong to
				// the folder now in the text box.
				sFiles[i] = Path.Combine(oTxtFolder.Text, (String)oLstFiles.SelectedItems[i]);
			}
			addFiles(this, new AddFilesEventArgs(sFiles));
		}
		#endregion
	}
}
