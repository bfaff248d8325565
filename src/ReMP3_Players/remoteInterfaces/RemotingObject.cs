/*
 * Forwards every IServerRemoting call unchanged to theMainForm, so that field must be set before a
 * client calls in. It also holds the name of the current track: the server stores it with
 * setNewTrack and clients read it with getNewTrack. That value is kept here and is not forwarded.
 */
using System;

namespace syviLia.remoteInterfaces
{
	///The object the server marshals under "TcpService": the clients' way into the main form.
	public class RemotingObject : MarshalByRefObject, IServerRemoting
	{
		/// <summary>
		/// A call made while this field is null throws NullReferenceException.
		/// </summary>
		public IServerRemoting theMainForm;

		/// <summary>
		/// Null until setNewTrack is first called.
		/// </summary>
		private String sNewTrack;

		///Served as long as the server runs.
		public override object InitializeLifetimeService()
		{
			return null;
		}

		#region track
		public void setNewTrack(String track)
		{
			sNewTrack = track;
		}

		public String getNewTrack()
		{
			return sNewTrack;
		}
		#endregion

		#region IServerRemoting Methods
		public void DoLoaderCall()
		{
			theMainForm.DoLoaderCall();
		}

		public void DoExecuteREW()
		{
			theMainForm.DoExecuteREW();
		}

		public void DoExecuteFF()
		{
			theMainForm.DoExecuteFF();
		}

		public void DoExecuteSTOP()
		{
			theMainForm.DoExecuteSTOP();
		}

		public void DoExecuteADD_PLAY(String[] files)
		{
			theMainForm.DoExecuteADD_PLAY(files);
		}

		public void DoExecuteCLEAR_PLAY(String[] files)
		{
			theMainForm.DoExecuteCLEAR_PLAY(files);
		}

		public void DoExecutePLAY()
		{
			theMainForm.DoExecutePLAY();
		}

		public String[] DoGetPlayerTracks()
		{
			return theMainForm.DoGetPlayerTracks();
		}
		#endregion
	}
}
