/*
 * Sends one command to the server's remoted object over TCP and then prints the server's track
 * list and current track. The arguments are an optional "-h HOST", then the command word, and any
 * words after that become the file list for ADD_PLAY and CLEAR_PLAY. It returns 2 for a missing or
 * unknown command and 0 after a command is sent.
 */
using System;
using syviLia.remoteInterfaces;

namespace syviLia.RemoteClient
{
	///Example client: sends one command to the server, then prints its track list and current track.
	///Usage: RemoteClient.exe [-h HOST] PLAY|STOP|FF|REW|TRACKS|LOADER|ADD_PLAY FILE...|CLEAR_PLAY FILE...
	class Program
	{
		static int Main(String[] args)
		{
			String sHost = "localhost";
			int iFirst = 0;
			// "-h" is only taken as a host when another argument follows it: "-h box PLAY" gives
			// host "box" and iFirst 2, while a lone "-h" is read as the command word.
			if (args.Length > 1 && args[0] == "-h")
			{
				sHost = args[1];
				iFirst = 2;
			}
			if (args.Length <= iFirst)
			{
				Console.WriteLine("Usage: RemoteClient.exe [-h HOST] PLAY|STOP|FF|REW|TRACKS|LOADER|ADD_PLAY FILE...|CLEAR_PLAY FILE...");
				return 2;
			}
			// Everything after the command word becomes a file: "-h box ADD_PLAY a.mp3 b.mp3" has
			// length 5, so the array holds 5 - 2 - 1 = 2 names. Other commands get an array they
			// ignore.
			String[] sFiles = new String[args.Length - iFirst - 1];
			Array.Copy(args, iFirst + 1, sFiles, 0, sFiles.Length);

			// Port 8000 and the name "TcpService" must match the server's registration. An unknown
			// command is rejected below before any call goes through this proxy.
			RemotingObject oServer = (RemotingObject)Activator.GetObject(typeof(RemotingObject), "tcp://" + sHost + ":8000/TcpService");
			switch (args[iFirst])
			{
				case "PLAY": oServer.DoExecutePLAY(); break;
				case "STOP": oServer.DoExecuteSTOP(); break;
				case "FF": oServer.DoExecuteFF(); break;
				case "REW": oServer.DoExecuteREW(); break;
				case "ADD_PLAY": oServer.DoExecuteADD_PLAY(sFiles); break;
				case "CLEAR_PLAY": oServer.DoExecuteCLEAR_PLAY(sFiles); break;
				case "LOADER": oServer.DoLoaderCall(); break;
				// TRACKS sends no command, so only the two lines printed below run.
				case "TRACKS": break;
				default:
					Console.WriteLine("Unknown command: " + args[iFirst]);
					return 2;
			}
			// These two calls run after every accepted command, so each run shows the server's
			// state after its command.
			Console.WriteLine("Tracks: " + String.Join(", ", oServer.DoGetPlayerTracks()));
			Console.WriteLine("Current track: " + oServer.getNewTrack());
			return 0;
		}
	}
}
