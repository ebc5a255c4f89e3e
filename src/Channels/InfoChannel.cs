using System;
using System.Runtime.Serialization;

namespace CyveDex.Channels
{
	/// <summary>
	/// The base of channels that hold what the program reports; a new one is not connected until
	/// its first report.
	/// </summary>
	[Serializable]
	public abstract class InfoChannel : Channel
	{
		public InfoChannel ()
		{
		}

		protected InfoChannel (SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
