/*
 * The main window of a media player server that lets remote clients drive its player through .NET
 * Remoting. The constructor builds the UI, then opens a TCP channel on port 8000 and publishes a
 * RemotingObject under the URI "TcpService". It also gives that object a reference back to this
 * form, so remote calls reach the IServerRemoting methods, which forward to the embedded player
 * control. Track changes flow the other way: the player's currentMediaTrack event passes the track
 * name to the remoting object. Files raised by the library control's addFiles event are queued on
 * the player, and Exit unpublishes the object before quitting.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;

using syviLia.remoteInterfaces;
using syviLia.MiscFormComponents;


namespace syviLia.ServerApp
{
	///This is the server FrmMain that is responsible for server remoting setup and appearance.
	///So the server setup in terms of remoting and the interface to CLIENTS.

	public class FrmMain : Form, syviLia.remoteInterfaces.IServerRemoting
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Reference returned by RemotingServices.Marshal. It stays null if setup failed before
		/// marshaling, and Exit only disconnects when it is set.
		/// </summary>
		ObjRef oRemoteObj = null;
		/// <summary>
		/// The published instance. It is created before Marshal, so it can be non-null even when
		/// marshaling threw.
		/// </summary>
		RemotingObject oRemService = null;

		private FrmAbout oFrmAbout;
		private Panel oPanel2;
		private TabControl oTabControl1;
		private TabPage oTabTrackList;
		private TabPage oTabMedia;
		private MenuItem oMnuFile;
		private MenuItem oMnuTrackList;
		private MenuItem oMnuMedia;
		private MenuItem oMnuExit;
		private MenuItem oMnuAbout;
		private ImageList oImgList_84;
		private ImageList oImgList_16;
		private ImageList oImgList_32;
		private MainMenu oMainMenu;
		private MenuItem oMnuHelpAbout;
		private Panel oPnlTrackList;
		private Panel oPnlMedia;
		private ToolTip oTooltip1;
		private uctTitledPanel uctTitledPnlTrackList;
		private uctTitledPanel uctTitledPnlMedia;
		private MenuIcons oMnuIcons;
		private SYVILIA.MediaLibrary.uctMediaLibrary uctMediaLibrary1;
		private System.Windows.Forms.MenuItem oMnuTabs;
		private SYVILIA.MediaPlayerControl.uctMediaPlayer uctMediaPlayer1;

		private System.Drawing.Image oImgArtWork;

		public FrmMain()
		{
			InitializeComponent();
			// Runs after InitializeComponent so that uctMediaPlayer1 already exists when remote
			// calls are forwarded to it.
			setUpRemoting();
		}

		#region Class Methods
  
		#region IServerRemoting Methods
		public void DoLoaderCall()
		{
		}

		public void DoExecuteREW()
		{
			uctMediaPlayer1.cmdREW();
		}
		public void DoExecuteFF()
		{
			uctMediaPlayer1.cmdFF();
		}
		public void DoExecuteSTOP()
		{
			uctMediaPlayer1.cmdSTOP();
		}

		/// <summary>
		/// Appends the files to the player's list and then starts playback.
		/// </summary>
		public void DoExecuteADD_PLAY(String[] files)
		{
			uctMediaPlayer1.addFiles(files);
			uctMediaPlayer1.cmdPLAY();
		}

		/// <summary>
		/// Empties the list and stops the player before adding the new files. This method does not
		/// call cmdPLAY.
		/// </summary>
		public void DoExecuteCLEAR_PLAY(String[] files)
		{
			uctMediaPlayer1.cmdCLEAR();
			uctMediaPlayer1.cmdSTOP();
			uctMediaPlayer1.addFiles(files);
		}

		public void DoExecutePLAY()
		{
			uctMediaPlayer1.cmdPLAY();
		}

		/// <summary>
		/// Returns whatever list the player control reports. A remote caller receives this array as
		/// the call's result.
		/// </summary>
		public String[] DoGetPlayerTracks()
		{
			return uctMediaPlayer1.getTrackList();
		}

		#endregion

		private void selectTab( int index)
		{
			oTabControl1.SelectedIndex = index;
		}

		private void showAboutForm()
		{
			try
			{
				oFrmAbout = new FrmAbout();
				oFrmAbout.ShowDialog(this);
			}
			catch (Exception ex)
			{
				MessageBox.Show("Problem with loading oFrmAbout \r\n\r\n\r\n" + ex.Message, "Form Loading ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

		}

		#region Remoting Setup

		private void setUpRemoting()
		{
			///This function does the remote serving setup.
			///It marshals the server's remote object (MarshalByRefObject) under the "TcpService" URI
			///so that clients can call into this form.

			try
			{
				//Create the Channel
				TcpChannel c = new TcpChannel(8000);

				//Register the channel 
				ChannelServices.RegisterChannel(c);

				//Create our object
				oRemService = new RemotingObject();

				oRemService.InitializeLifetimeService();

				//Register
				oRemoteObj = RemotingServices.Marshal(oRemService, "TcpService");
				
				// Assigned after Marshal, so the object is already published for a short time
				// before it points at this form.
				oRemService.theMainForm = this;
			}

			catch(Exception ex)
			{
				// On failure the message is shown and the form still opens, with no remote access.
				MessageBox.Show("Problem with Remoting in FrmMain : \r\n\r\n\r\n" + ex.Message, "Remoting Services ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

		}
		#endregion Remoting Setup
		private void FrmMain_Load(object sender, System.EventArgs e)
		{
			ConfigInfo.appVersion = Application.ProductVersion;
		}

		#region MenuEvent Handlers
		private void oMnuTrackList_Click(object sender, System.EventArgs e)
		{
			selectTab(0);
		}

		private void oMnuMedia_Click(object sender, System.EventArgs e)
		{
			selectTab(1);
		}

		#endregion

		#region LabelClick Handlers
		
		/// <summary>
		/// Writes back the index that is already selected.
		/// </summary>
		private void oTabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			selectTab(oTabControl1.SelectedIndex);
		}

		private void oLnkMedia_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			selectTab(3);
		}

		private void oLnkAbout_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			showAboutForm();
		}
		#endregion

		#region utilities

		private void oMnuAbout_Click(object sender, System.EventArgs e)
		{
			showAboutForm();
		}

		/// <summary>
		/// Quits only after the user answers Yes.
		/// </summary>
		private void oMnuExit_Click(object sender, System.EventArgs e)
		{
			DialogResult oResult = MessageBox.Show("Are you sure you want to quit", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (oResult == DialogResult.Yes)
			{
				try
				{
					if (oRemoteObj != null)
					{
						// Disconnect stops the published object from taking further calls. If
						// anything here throws, Application.Exit is skipped and the window stays
						// open.
						RemotingServices.Unmarshal(oRemoteObj);
						RemotingServices.Disconnect(oRemService);
					}
					Application.Exit();

				}
				catch (Exception ex)
				{
					MessageBox.Show("Problem with Remoting in FrmMain : \r\n\r\n\r\n" + ex.Message, "Remoting Services ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}


			}

		}


		#endregion

		#region media_callback


		/// <summary>
		/// Raised by the player on each track change. The new track name is pushed to the remoting
		/// object, and nothing happens if that object was never created.
		/// </summary>
		private void uctMediaPlayer1_currentMediaTrack(object sender, SYVILIA.MediaPlayerControl.CurrentMediaTrackEventArgs e)
		{
			if (oRemService != null)
			{
				oRemService.setNewTrack(e.TrackName);
			}
		}
		#endregion

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FrmMain));
			this.oPanel2 = new System.Windows.Forms.Panel();
			this.oTabControl1 = new System.Windows.Forms.TabControl();
			this.oTabTrackList = new System.Windows.Forms.TabPage();
			this.oPnlTrackList = new System.Windows.Forms.Panel();
			this.uctTitledPnlTrackList = new syviLia.MiscFormComponents.uctTitledPanel();
			this.oTabMedia = new System.Windows.Forms.TabPage();
			this.oPnlMedia = new System.Windows.Forms.Panel();
			this.uctMediaLibrary1 = new SYVILIA.MediaLibrary.uctMediaLibrary();
			this.uctTitledPnlMedia = new syviLia.MiscFormComponents.uctTitledPanel();
			this.oImgList_32 = new System.Windows.Forms.ImageList(this.components);
			this.oImgList_84 = new System.Windows.Forms.ImageList(this.components);
			this.oImgList_16 = new System.Windows.Forms.ImageList(this.components);
			this.oMainMenu = new System.Windows.Forms.MainMenu();
			this.oMnuFile = new System.Windows.Forms.MenuItem();
			this.oMnuExit = new System.Windows.Forms.MenuItem();
			this.oMnuTabs = new System.Windows.Forms.MenuItem();
			this.oMnuTrackList = new System.Windows.Forms.MenuItem();
			this.oMnuMedia = new System.Windows.Forms.MenuItem();
			this.oMnuHelpAbout = new System.Windows.Forms.MenuItem();
			this.oMnuAbout = new System.Windows.Forms.MenuItem();
			this.oTooltip1 = new System.Windows.Forms.ToolTip(this.components);
			this.oMnuIcons = new syviLia.MiscFormComponents.MenuIcons(this.components);
			this.uctMediaPlayer1 = new SYVILIA.MediaPlayerControl.uctMediaPlayer();
			this.oPanel2.SuspendLayout();
			this.oTabControl1.SuspendLayout();
			this.oTabTrackList.SuspendLayout();
			this.oPnlTrackList.SuspendLayout();
			this.oTabMedia.SuspendLayout();
			this.oPnlMedia.SuspendLayout();
			this.SuspendLayout();
			// 
			// oPanel2
			// 
			this.oPanel2.BackColor = System.Drawing.SystemColors.Highlight;
			this.oPanel2.Controls.Add(this.oTabControl1);
			this.oPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.oPanel2.Location = new System.Drawing.Point(0, 0);
			this.oPanel2.Name = "oPanel2";
			this.oPanel2.Size = new System.Drawing.Size(1016, 734);
			this.oPanel2.TabIndex = 4;
			// 
			// oTabControl1
			// 
			this.oTabControl1.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
			this.oTabControl1.Controls.Add(this.oTabTrackList);
			this.oTabControl1.Controls.Add(this.oTabMedia);
			this.oTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.oTabControl1.ImageList = this.oImgList_32;
			this.oTabControl1.Location = new System.Drawing.Point(0, 0);
			this.oTabControl1.Name = "oTabControl1";
			this.oTabControl1.SelectedIndex = 0;
			this.oTabControl1.Size = new System.Drawing.Size(1016, 734);
			this.oTabControl1.TabIndex = 1;
			this.oTooltip1.SetToolTip(this.oTabControl1, "Use this tab strip to navigate to the ReMP3 application tools");
			this.oTabControl1.SelectedIndexChanged += new System.EventHandler(this.oTabControl1_SelectedIndexChanged);
			// 
			// oTabTrackList
			// 
			this.oTabTrackList.BackColor = System.Drawing.Color.White;
			this.oTabTrackList.Controls.Add(this.oPnlTrackList);
			this.oTabTrackList.ImageIndex = 1;
			this.oTabTrackList.Location = new System.Drawing.Point(4, 42);
			this.oTabTrackList.Name = "oTabTrackList";
			this.oTabTrackList.Size = new System.Drawing.Size(1008, 688);
			this.oTabTrackList.TabIndex = 3;
			this.oTabTrackList.Text = "Media Player";
			// 
			// oPnlTrackList
			// 
			this.oPnlTrackList.BackColor = System.Drawing.Color.Black;
			this.oPnlTrackList.Controls.Add(this.uctMediaPlayer1);
			this.oPnlTrackList.Controls.Add(this.uctTitledPnlTrackList);
			this.oPnlTrackList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.oPnlTrackList.Location = new System.Drawing.Point(0, 0);
			this.oPnlTrackList.Name = "oPnlTrackList";
			this.oPnlTrackList.Size = new System.Drawing.Size(1008, 688);
			this.oPnlTrackList.TabIndex = 0;
			// 
			// uctTitledPnlTrackList
			// 
			this.uctTitledPnlTrackList.Dock = System.Windows.Forms.DockStyle.Top;
			this.uctTitledPnlTrackList.image = ((System.Drawing.Image)(resources.GetObject("uctTitledPnlTrackList.image")));
			this.uctTitledPnlTrackList.Location = new System.Drawing.Point(0, 0);
			this.uctTitledPnlTrackList.mainTitle = "Media Player";
			this.uctTitledPnlTrackList.Name = "uctTitledPnlTrackList";
			this.uctTitledPnlTrackList.Size = new System.Drawing.Size(1008, 101);
			this.uctTitledPnlTrackList.subTitle = "Create And Manage Your Own Track Lists ";
			this.uctTitledPnlTrackList.TabIndex = 0;
			// 
			// oTabMedia
			// 
			this.oTabMedia.BackColor = System.Drawing.Color.White;
			this.oTabMedia.Controls.Add(this.oPnlMedia);
			this.oTabMedia.ImageIndex = 2;
			this.oTabMedia.Location = new System.Drawing.Point(4, 42);
			this.oTabMedia.Name = "oTabMedia";
			this.oTabMedia.Size = new System.Drawing.Size(1008, 688);
			this.oTabMedia.TabIndex = 4;
			this.oTabMedia.Text = "Media Library";
			// 
			// oPnlMedia
			// 
			this.oPnlMedia.BackColor = System.Drawing.SystemColors.Control;
			this.oPnlMedia.Controls.Add(this.uctMediaLibrary1);
			this.oPnlMedia.Controls.Add(this.uctTitledPnlMedia);
			this.oPnlMedia.Dock = System.Windows.Forms.DockStyle.Fill;
			this.oPnlMedia.Location = new System.Drawing.Point(0, 0);
			this.oPnlMedia.Name = "oPnlMedia";
			this.oPnlMedia.Size = new System.Drawing.Size(1008, 688);
			this.oPnlMedia.TabIndex = 0;
			// 
			// uctMediaLibrary1
			// 
			this.uctMediaLibrary1.BackColor = System.Drawing.SystemColors.Control;
			this.uctMediaLibrary1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uctMediaLibrary1.Location = new System.Drawing.Point(0, 101);
			this.uctMediaLibrary1.Name = "uctMediaLibrary1";
			this.uctMediaLibrary1.Size = new System.Drawing.Size(1008, 587);
			this.uctMediaLibrary1.TabIndex = 1;
			this.uctMediaLibrary1.addFiles += new SYVILIA.MediaLibrary.uctMediaLibrary.AddFilesHandler(this.uctMediaLibrary1_addFiles);
			// 
			// uctTitledPnlMedia
			// 
			this.uctTitledPnlMedia.Dock = System.Windows.Forms.DockStyle.Top;
			this.uctTitledPnlMedia.image = ((System.Drawing.Image)(resources.GetObject("uctTitledPnlMedia.image")));
			this.uctTitledPnlMedia.Location = new System.Drawing.Point(0, 0);
			this.uctTitledPnlMedia.mainTitle = "Media Library";
			this.uctTitledPnlMedia.Name = "uctTitledPnlMedia";
			this.uctTitledPnlMedia.Size = new System.Drawing.Size(1008, 101);
			this.uctTitledPnlMedia.subTitle = "Your MutliMedia Catalogue";
			this.uctTitledPnlMedia.TabIndex = 0;
			// 
			// oImgList_32
			// 
			this.oImgList_32.ImageSize = new System.Drawing.Size(32, 32);
			this.oImgList_32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("oImgList_32.ImageStream")));
			this.oImgList_32.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// oImgList_84
			// 
			this.oImgList_84.ImageSize = new System.Drawing.Size(84, 84);
			this.oImgList_84.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("oImgList_84.ImageStream")));
			this.oImgList_84.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// oImgList_16
			// 
			this.oImgList_16.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.oImgList_16.ImageSize = new System.Drawing.Size(16, 16);
			this.oImgList_16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("oImgList_16.ImageStream")));
			this.oImgList_16.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// oMainMenu
			// 
			this.oMainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.oMnuFile,
																					  this.oMnuTabs,
																					  this.oMnuHelpAbout});
			// 
			// oMnuFile
			// 
			this.oMnuFile.Index = 0;
			this.oMnuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.oMnuExit});
			this.oMnuFile.RadioCheck = true;
			this.oMnuFile.Text = "File";
			// 
			// oMnuExit
			// 
			this.oMnuExit.Index = 0;
			this.oMnuIcons.SetMenuIcons(this.oMnuExit, "6");
			this.oMnuExit.OwnerDraw = true;
			this.oMnuExit.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
			this.oMnuExit.Text = "&Exit";
			this.oMnuExit.Click += new System.EventHandler(this.oMnuExit_Click);
			// 
			// oMnuTabs
			// 
			this.oMnuTabs.Index = 1;
			this.oMnuTabs.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.oMnuTrackList,
																					  this.oMnuMedia});
			this.oMnuTabs.ShowShortcut = false;
			this.oMnuTabs.Text = "Tabs";
			// 
			// oMnuTrackList
			// 
			this.oMnuTrackList.Index = 0;
			this.oMnuIcons.SetMenuIcons(this.oMnuTrackList, "2");
			this.oMnuTrackList.OwnerDraw = true;
			this.oMnuTrackList.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
			this.oMnuTrackList.Text = "Media &Player";
			this.oMnuTrackList.Click += new System.EventHandler(this.oMnuTrackList_Click);
			// 
			// oMnuMedia
			// 
			this.oMnuMedia.Index = 1;
			this.oMnuIcons.SetMenuIcons(this.oMnuMedia, "3");
			this.oMnuMedia.OwnerDraw = true;
			this.oMnuMedia.Shortcut = System.Windows.Forms.Shortcut.CtrlM;
			this.oMnuMedia.Text = "&Media Library";
			this.oMnuMedia.Click += new System.EventHandler(this.oMnuMedia_Click);
			// 
			// oMnuHelpAbout
			// 
			this.oMnuHelpAbout.Index = 2;
			this.oMnuHelpAbout.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.oMnuAbout});
			this.oMnuHelpAbout.Text = "Help && About";
			// 
			// oMnuAbout
			// 
			this.oMnuAbout.Index = 0;
			this.oMnuIcons.SetMenuIcons(this.oMnuAbout, "5");
			this.oMnuAbout.OwnerDraw = true;
			this.oMnuAbout.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
			this.oMnuAbout.Text = "&About Re-MP3";
			this.oMnuAbout.Click += new System.EventHandler(this.oMnuAbout_Click);
			// 
			// oMnuIcons
			// 
			this.oMnuIcons.ImageList = this.oImgList_16;
			// 
			// uctMediaPlayer1
			// 
			this.uctMediaPlayer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uctMediaPlayer1.Location = new System.Drawing.Point(0, 101);
			this.uctMediaPlayer1.Name = "uctMediaPlayer1";
			this.uctMediaPlayer1.Size = new System.Drawing.Size(1008, 587);
			this.uctMediaPlayer1.TabIndex = 1;
			this.uctMediaPlayer1.currentMediaTrack += new SYVILIA.MediaPlayerControl.uctMediaPlayer.CurrentMediaTrackhandler(this.uctMediaPlayer1_currentMediaTrack);
			// 
			// FrmMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(1016, 734);
			this.Controls.Add(this.oPanel2);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximumSize = new System.Drawing.Size(1280, 1024);
			this.Menu = this.oMainMenu;
			this.MinimumSize = new System.Drawing.Size(1024, 768);
			this.Name = "FrmMain";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Re-MP3 : The Remote MP3 Player";
			this.Load += new System.EventHandler(this.FrmMain_Load);
			this.oPanel2.ResumeLayout(false);
			this.oTabControl1.ResumeLayout(false);
			this.oTabTrackList.ResumeLayout(false);
			this.oPnlTrackList.ResumeLayout(false);
			this.oTabMedia.ResumeLayout(false);
			this.oPnlMedia.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#region dispose

		/// <summary>
		/// Releases the designer's component container and the artwork image, if one was set.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				if (oImgArtWork != null)
				{
					oImgArtWork.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion
		#region main

		[STAThread]
		static void Main()
		{
			
			// The theming scope stays active for the whole message loop. CreateControl creates the
			// form's handle before Application.Run shows it.
			using(new MiscFormComponents.EnableThemingInScope(true))
			{
				FrmMain myFrmMain = new FrmMain();
				myFrmMain.CreateControl();		
				Application.Run(myFrmMain);
			}
			
		}
		#endregion

		#region callback
		/// <summary>
		/// Queues the library's playable files on the player without starting playback.
		/// </summary>
		private void uctMediaLibrary1_addFiles(object sender, SYVILIA.MediaLibrary.AddFilesEventArgs e)
		{
			uctMediaPlayer1.addFiles(e.PlayableFiles);
		}
		#endregion callback

	}
}
