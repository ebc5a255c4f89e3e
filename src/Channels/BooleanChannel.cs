using System;
using System.Runtime.Serialization;

namespace CyveDex.Channels
{
	/// <summary>
	/// The base of channels that hold a true/false value; a new one is false.
	/// </summary>
	[Serializable]
	public abstract class BooleanChannel : Channel
	{
		public BooleanChannel ()
		{
			Value = CyveDex.Values.Values.False;
		}

		protected BooleanChannel (SerializationInfo info, StreamingContext context) : base(info, context)
		{
			Value = CyveDex.Values.Values.False;
		}
	}
}
