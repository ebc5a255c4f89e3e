using System;

namespace CyveDex.Channels
{
	/// <summary>
	/// The updaters that channels share.
	/// </summary>
	public static class Services
	{
		/// <summary>
		/// Ticks about every 100 ms.
		/// </summary>
		public static readonly Updater FastUpdater = new Updater(100);
	}
}
