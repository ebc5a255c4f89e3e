using System;
using System.Runtime.Serialization;
using System.ComponentModel;

using CyveDex.Channels;
using CyveDex.Values;

namespace CyveDex.Logic.Channels
{
	/// <summary>
	/// A channel whose true/false value is fixed once loaded; the property grid shows the value but
	/// offers no setter of its own.
	/// </summary>
	[Serializable]
	public class BooleanConstant : BooleanChannel,
		ISerializable
	{
		public BooleanConstant ()
		{
		}
		
		// this is required to implement ISerializable
		void ISerializable.GetObjectData (SerializationInfo info, 
			StreamingContext context)
		{
			GetObjectData(info, context);
		}
		
		// this is required to implement ISerializable
		protected void GetObjectData (SerializationInfo info, 
			StreamingContext context)
		{
			base.GetObjectData (info, context); // call base class

			// add values to be serialized
			info.AddValue("Value", Value);		
		}

		// required to implement ISerializable
		// this is the useful constructor that gets data back from SerializationInfo
		protected BooleanConstant (SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// A missing "Value" entry leaves the channel at its default value instead of failing
			// the load.
			try {
				string v = (string)info.GetValue("Value", typeof(string));
				bool b;
				try {
					b = bool.Parse(v);
				} catch {
					// Numeric text is read as a number, so "0" gives false and "2" or "-1.5" gives
					// true.
					b = double.Parse(v) == 0 ? false : true;
				}
				Value = b ? CyveDex.Values.Values.True : CyveDex.Values.Values.False;
			} catch (SerializationException) {
			}
		}
        
		[Category("Channel"), Description("The value of this channel. "), ReadOnly(true)]
		public override Value Value
		{ 
			get { return base.Value; }
		}
	}
}
