using System;
using System.Runtime.Serialization;

namespace CyveDex.Channels
{
	/// <summary>
	/// The base of channels that hold text; a new one is empty.
	/// </summary>
	[Serializable]
	public abstract class TextChannel : Channel
	{
		public TextChannel ()
		{
			Value = new CyveDex.Values.Text("");
		}

		protected TextChannel (SerializationInfo info, StreamingContext context) : base(info, context)
		{
			Value = new CyveDex.Values.Text("");
		}
	}
}
