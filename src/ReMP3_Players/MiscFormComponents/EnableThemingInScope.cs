using System;
using System.Windows.Forms;

namespace syviLia.MiscFormComponents
{
	///Turns visual styles on for the controls created inside its using block.
	public class EnableThemingInScope : IDisposable
	{
		/// <summary>
		/// Dispose undoes nothing: once enabled, visual styles stay on application-wide.
		/// </summary>
		public EnableThemingInScope(bool enable)
		{
			if (enable)
			{
				Application.EnableVisualStyles();
			}
		}

		public void Dispose()
		{
		}
	}
}
