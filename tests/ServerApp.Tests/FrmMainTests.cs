/*
 * Starts one FrmMain through its private Main on a background thread and shares it through a
 * static field, so every test works on the same window and service. Helpers read private fields by
 * reflection, run actions on the form's thread and poll the open forms for a window by title.
 * Modal windows are opened with BeginInvoke so that the test thread stays free to press their
 * buttons. Tests that depend on the track list clear it first.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using syviLia.remoteInterfaces;
using syviLia.ServerApp;
using Xunit;

///Runs FrmMain once, as Main creates it, and drives it as a user or a remote client does.
public class FrmMainTests
{
	static readonly FrmMain oForm = start();

	static FrmMain start()
	{
		// Main runs its message loop on this thread. IsBackground keeps that loop from holding the
		// test process open.
		new Thread(() => typeof(FrmMain).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null)) { IsBackground = true }.Start();
		return (FrmMain)waitForForm("Re-MP3 : The Remote MP3 Player");
	}

	static T field<T>(object oOwner, String name)
	{
		// Only private instance fields are found. A wrong name makes GetField return null, and the
		// GetValue call then throws.
		return (T)oOwner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(oOwner);
	}

	static void onUI(Action oAction)
	{
		// Invoke waits for the action to finish on the form's thread.
		oForm.Invoke(oAction);
	}

	static Form waitForForm(String text)
	{
		// Checks up to 200 times, 50 ms apart, which is about 10 seconds. The sleep sits in the
		// increment, so the first check is immediate.
		for (int i = 0; i < 200; i++, Thread.Sleep(50))
		{
			try
			{
				// The form collection can change while it is being enumerated from another thread.
				// The exception that causes is caught and the check is retried.
				foreach (Form oOpen in Application.OpenForms)
				{
					if (oOpen.Text == text && oOpen.Visible)
					{
						return oOpen;
					}
				}
			}
			catch (InvalidOperationException)
			{
			}
		}
		throw new TimeoutException(text);
	}

	///Presses a modal dialog's button and waits until the dialog has closed.
	static void press(Form oDialog, String text)
	{
		// The click runs on the form's thread, which also owns the dialogs it opened.
		oForm.Invoke((Action)delegate
		{
			foreach (Control oControl in oDialog.Controls)
			{
				if (oControl is Button && oControl.Text == text)
				{
					((Button)oControl).PerformClick();
				}
			}
		});
		// Waits up to 100 × 50 ms for the dialog to close.
		for (int i = 0; i < 100 && oDialog.Visible; i++)
		{
			Thread.Sleep(50);
		}
		Assert.False(oDialog.Visible);
	}

	static RemotingObject proxy()
	{
		return (RemotingObject)Activator.GetObject(typeof(RemotingObject), "tcp://localhost:8000/TcpService");
	}

	static String currentTrack()
	{
		// Reads the server's own object directly, not through TCP.
		return field<RemotingObject>(oForm, "oRemService").getNewTrack();
	}

	[Fact]
	public void tabsMenuSwitchesTabs()
	{
		TabControl oTabs = field<TabControl>(oForm, "oTabControl1");
		onUI(() => field<MenuItem>(oForm, "oMnuMedia").PerformClick());
		Assert.Equal(1, oTabs.SelectedIndex);
		onUI(() => field<MenuItem>(oForm, "oMnuTrackList").PerformClick());
		Assert.Equal(0, oTabs.SelectedIndex);
	}

	[Fact]
	public void aboutShowsVersionAndOKCloses()
	{
		// BeginInvoke is used because the About box is modal and Invoke would block until it
		// closed.
		oForm.BeginInvoke((Action)(() => field<MenuItem>(oForm, "oMnuAbout").PerformClick()));
		Form oAbout = waitForForm("About Re-MP3");
		Assert.False(String.IsNullOrEmpty(ConfigInfo.appVersion));
		Assert.Equal("Version " + ConfigInfo.appVersion, field<Label>(oAbout, "oLblVersion").Text);
		press(oAbout, "OK");
	}

	[Fact]
	public void exitAnsweredNoKeepsWindowAndService()
	{
		oForm.BeginInvoke((Action)(() => field<MenuItem>(oForm, "oMnuExit").PerformClick()));
		Form oQuestion = waitForForm("Confirmation");
		press(oQuestion, "No");
		Assert.True(oForm.Visible);
		// This remote call still works after the user answers No to exit.
		proxy().DoLoaderCall();
	}

	[Fact]
	public void remoteCommandsPlayTheList()
	{
		oForm.DoExecuteCLEAR_PLAY(new String[0]);
		oForm.DoExecuteADD_PLAY(new String[] { "a.mp3", "b.mp3", "c.mp3" });
		// ADD_PLAY starts playback at the first track. FF, FF, then REW moves from a to c and back
		// to b, which is index 1.
		Assert.Equal("a.mp3", currentTrack());
		oForm.DoExecuteFF();
		oForm.DoExecuteFF();
		oForm.DoExecuteREW();
		Assert.Equal("b.mp3", currentTrack());
		Assert.Equal(1, field<ListBox>(field<Control>(oForm, "uctMediaPlayer1"), "oLstTracks").SelectedIndex);
		// CLEAR_PLAY with files replaces the list with those files.
		oForm.DoExecuteCLEAR_PLAY(new String[] { "x.mp3", "y.mp3" });
		Assert.Equal(new String[] { "x.mp3", "y.mp3" }, oForm.DoGetPlayerTracks());
	}

	[Fact]
	public void serverWithPortInUseStillPlays()
	{
		// The constructor shows a modal error because port 8000 is taken, so the form is built on
		// the UI thread and collected after OK is pressed.
		IAsyncResult oCreating = oForm.BeginInvoke((Func<FrmMain>)(() => new FrmMain()));
		press(waitForForm("Remoting Services ERROR"), "OK");
		FrmMain oSecond = (FrmMain)oForm.EndInvoke(oCreating);
		oSecond.DoExecuteADD_PLAY(new String[] { "a.mp3" });
		Assert.Equal(new String[] { "a.mp3" }, oSecond.DoGetPlayerTracks());
	}

	[Fact]
	public void endsOfListAndEmptyListChangeNothing()
	{
		oForm.DoExecuteCLEAR_PLAY(new String[] { "a.mp3", "b.mp3" });
		oForm.DoExecutePLAY();
		// REW on the first track and a second FF on the last one both leave the current track
		// where it is.
		oForm.DoExecuteREW();
		Assert.Equal("a.mp3", currentTrack());
		oForm.DoExecuteFF();
		oForm.DoExecuteFF();
		Assert.Equal("b.mp3", currentTrack());
		// On an empty list PLAY, FF and REW change nothing, so the last track name, b.mp3, stays
		// current.
		oForm.DoExecuteCLEAR_PLAY(new String[0]);
		oForm.DoExecutePLAY();
		oForm.DoExecuteFF();
		oForm.DoExecuteREW();
		Assert.Equal("b.mp3", currentTrack());
		Assert.Empty(oForm.DoGetPlayerTracks());
	}

	static String[] addFromLibrary(String folder, bool selectAll)
	{
		Control oLibrary = field<Control>(oForm, "uctMediaLibrary1");
		ListBox oFiles = field<ListBox>(oLibrary, "oLstFiles");
		// Setting Text refills the file list in the same UI call, so the selection loop sees the
		// new items. With selectAll false nothing is selected and Add raises no event.
		onUI(() =>
		{
			field<MenuItem>(oForm, "oMnuMedia").PerformClick();
			field<TextBox>(oLibrary, "oTxtFolder").Text = folder;
			for (int i = 0; selectAll && i < oFiles.Items.Count; i++)
			{
				oFiles.SetSelected(i, true);
			}
			field<Button>(oLibrary, "oBtnAdd").PerformClick();
		});
		return oForm.DoGetPlayerTracks();
	}

	static String folderWith(params String[] files)
	{
		// Each call gets its own new folder under the temp path.
		String sFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
		Directory.CreateDirectory(sFolder);
		foreach (String sFile in files)
		{
			// Empty files are enough, because the library only looks at names and extensions.
			File.WriteAllText(Path.Combine(sFolder, sFile), "");
		}
		return sFolder;
	}

	[Fact]
	public void libraryAddPutsFilesInPlayer()
	{
		oForm.DoExecuteCLEAR_PLAY(new String[0]);
		String sFolder = folderWith("a.mp3", "b.MP3", "notes.txt");
		String[] sTracks = addFromLibrary(sFolder, true);
		// Sorted because the order of the directory listing is not fixed.
		Array.Sort(sTracks);
		Assert.Equal(new String[] { Path.Combine(sFolder, "a.mp3"), Path.Combine(sFolder, "b.MP3") }, sTracks);
	}

	[Fact]
	public void libraryMistakesAddNothing()
	{
		oForm.DoExecuteCLEAR_PLAY(new String[0]);
		// A folder that does not exist, a folder with no MP3 files, and an empty selection each
		// add nothing.
		Assert.Empty(addFromLibrary("/no/such/folder", true));
		Assert.Empty(addFromLibrary(folderWith("notes.txt"), true));
		Assert.Empty(addFromLibrary(folderWith("a.mp3"), false));
	}

	[Fact]
	public void remoteClientAddPlaysThroughTcp()
	{
		// Goes through the TCP channel, the same way the example client connects.
		RemotingObject oProxy = proxy();
		oProxy.DoExecuteCLEAR_PLAY(new String[0]);
		oProxy.DoExecuteADD_PLAY(new String[] { "one.mp3", "two.mp3" });
		Assert.Equal(new String[] { "one.mp3", "two.mp3" }, oProxy.DoGetPlayerTracks());
		Assert.Equal("one.mp3", oProxy.getNewTrack());
	}
}
