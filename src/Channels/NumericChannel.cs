using System;
using System.Runtime.Serialization;

namespace CyveDex.Channels
{
	/// <summary>
	/// The base of channels that hold a number; a new one is 0.
	/// </summary>
	[Serializable]
	public abstract class NumericChannel : Channel
	{
		public NumericChannel ()
		{
			Value = new CyveDex.Values.Double(0);
		}

		protected NumericChannel (SerializationInfo info, StreamingContext context) : base(info, context)
		{
			Value = new CyveDex.Values.Double(0);
		}
	}
}
