using System;
using System.Runtime.Serialization;
using System.ComponentModel;

using CyveDex.Channels;
using CyveDex.Values;

namespace CyveDex.Logic.Channels
{
	/// <summary>
	/// A channel holding fixed text loaded with the project; the property grid shows it as read
	/// only.
	/// </summary>
	[Serializable]
	public class TextConstant : TextChannel,
		ISerializable
	{
		public TextConstant ()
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
		protected TextConstant (SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// A missing "Value" entry keeps the default value.
			try {
				// The saved string is wrapped in the runtime's own text value.
				Value = new CyveDex.Values.Text((string)info.GetValue("Value", typeof(string)));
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
