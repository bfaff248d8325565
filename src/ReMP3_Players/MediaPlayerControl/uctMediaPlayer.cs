/*
 * Keeps the track list in a list box whose selected item is the current track. Commands may come
 * from other threads, so each one that touches the list runs through onUIThread on the control's
 * own thread. Playing a track calls SoundOutput.play and then raises currentMediaTrack with its
 * name.
 */
using System;
using System.Windows.Forms;

namespace SYVILIA.MediaPlayerControl
{
	///The name of the track that the player has moved to.
	public class CurrentMediaTrackEventArgs : EventArgs
	{
		public readonly String TrackName;

		public CurrentMediaTrackEventArgs(String trackName)
		{
			TrackName = trackName;
		}
	}

	///Keeps and shows the track list, with the current track selected, and plays it.
	public class uctMediaPlayer : UserControl
	{
		public delegate void CurrentMediaTrackhandler(object sender, CurrentMediaTrackEventArgs e);
		public event CurrentMediaTrackhandler currentMediaTrack;

		private ListBox oLstTracks;

		public uctMediaPlayer()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.oLstTracks = new ListBox();
			this.oLstTracks.BackColor = System.Drawing.Color.Black;
			this.oLstTracks.Dock = DockStyle.Fill;
			this.oLstTracks.ForeColor = System.Drawing.Color.White;
			this.oLstTracks.Name = "oLstTracks";
			this.Controls.Add(this.oLstTracks);
		}

		#region Commands
		///Remote commands arrive on other threads: the list only changes on the control's own.
		private void onUIThread(MethodInvoker oCommand)
		{
			// Invoke waits until the command has run, which getTrackList relies on to read its
			// result.
			if (InvokeRequired)
			{
				Invoke(oCommand);
			}
			else
			{
				oCommand();
			}
		}

		private void playCurrent()
		{
			// Called only from inside onUIThread delegates, after a selection has been made.
			String sTrack = (String)oLstTracks.SelectedItem;
			SoundOutput.play(sTrack);
			if (currentMediaTrack != null)
			{
				currentMediaTrack(this, new CurrentMediaTrackEventArgs(sTrack));
			}
		}

		public void addFiles(String[] files)
		{
			// Appends the files and leaves the current selection as it is.
			onUIThread(delegate { oLstTracks.Items.AddRange(files); });
		}

		public void cmdPLAY()
		{
			onUIThread(delegate
			{
				if (oLstTracks.Items.Count == 0)
				{
					return;
				}
				// With no track selected, play starts at the first one: after three tracks are
				// added, PLAY selects index 0.
				if (oLstTracks.SelectedIndex < 0)
				{
					oLstTracks.SelectedIndex = 0;
				}
				playCurrent();
			});
		}

		public void cmdSTOP()
		{
			// Stop touches no list state, so it is not moved to the UI thread.
			SoundOutput.stop();
		}

		public void cmdFF()
		{
			onUIThread(delegate
			{
				// On the last track nothing happens. With an empty list the index is -1 and Count
				// - 1 is -1, so the test is false.
				if (oLstTracks.SelectedIndex < oLstTracks.Items.Count - 1)
				{
					oLstTracks.SelectedIndex++;
					playCurrent();
				}
			});
		}

		public void cmdREW()
		{
			onUIThread(delegate
			{
				// On the first track, or with nothing selected, rewinding does nothing.
				if (oLstTracks.SelectedIndex > 0)
				{
					oLstTracks.SelectedIndex--;
					playCurrent();
				}
			});
		}

		public void cmdCLEAR()
		{
			onUIThread(delegate { oLstTracks.Items.Clear(); });
		}

		public String[] getTrackList()
		{
			String[] sTracks = null;
			onUIThread(delegate
			{
				// This runs inside the synchronous Invoke, so sTracks is filled before it is
				// returned.
				sTracks = new String[oLstTracks.Items.Count];
				oLstTracks.Items.CopyTo(sTracks, 0);
			});
			return sTracks;
		}
		#endregion
	}
}
