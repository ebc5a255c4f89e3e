using System;
using System.Runtime.Serialization;
using System.ComponentModel;

using CyveDex.Channels;
using CyveDex.Values;

namespace CyveDex.Logic.Channels
{
	/// <summary>
	/// A channel holding a fixed number loaded with the project; the property grid shows it as read
	/// only.
	/// </summary>
	[Serializable]
	public class NumericConstant : NumericChannel,
		ISerializable
	{
		public NumericConstant ()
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
		protected NumericConstant (SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// A missing "Value" entry keeps the default value.
			try {
				// The saved entry is read as a double and wrapped in the runtime's own number
				// type.
				Value = new CyveDex.Values.Double((double)info.GetValue("Value", typeof(double)));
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
