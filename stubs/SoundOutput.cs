// Stand-in for the sound output device, which no machine here has:
// it plays nothing and only prints what it is told.
using System;

namespace SYVILIA.MediaPlayerControl
{
	internal class SoundOutput
	{
		public static void play(String file)
		{
			Console.WriteLine("playing " + file);
		}

		public static void stop()
		{
			Console.WriteLine("stopped");
		}
	}
}
