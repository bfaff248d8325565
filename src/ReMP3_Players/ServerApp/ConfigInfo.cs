using System;

namespace syviLia.ServerApp
{
	///Settings that the whole program reads.
	public class ConfigInfo
	{
		/// <summary>
		/// Null until something sets it; FrmAbout reads it when constructed.
		/// </summary>
		public static String appVersion;
	}
}
