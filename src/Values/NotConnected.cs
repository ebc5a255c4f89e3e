using System;

namespace CyveDex.Values
{
	/// <summary>
	/// The value of a channel that has nothing to follow: a link without its source, an expression
	/// that cannot be worked out, a channel not yet updated.
	/// </summary>
	[Serializable]
	public class NotConnected : Value
	{
		public override string ToString ()
		{
			return "Not connected";
		}
	}
}
