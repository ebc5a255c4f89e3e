using System;

namespace CyveDex.Values
{
	/// <summary>
	/// The shared values that channels are set to.
	/// </summary>
	public static class Values
	{
		public static readonly Value True = new Boolean(true);
		public static readonly Value False = new Boolean(false);
		public static readonly Value NotConnected = new NotConnected();
	}
}
