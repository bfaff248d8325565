using System;

namespace syviLia.remoteInterfaces
{
	///The calls that a remote client can make into the server's main form.
	public interface IServerRemoting
	{
		void DoLoaderCall();
		void DoExecuteREW();
		void DoExecuteFF();
		void DoExecuteSTOP();
		void DoExecuteADD_PLAY(String[] files);
		/// <summary>
		/// The tests show CLEAR_PLAY replaces the list with files; an empty array empties it.
		/// </summary>
		void DoExecuteCLEAR_PLAY(String[] files);
		void DoExecutePLAY();
		String[] DoGetPlayerTracks();
	}
}
