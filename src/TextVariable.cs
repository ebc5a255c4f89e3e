using System;
using System.Runtime.Serialization;

using CyveDex.Channels;
using CyveDex.Values;


namespace CyveDex.Logic.Channels
{
	/// <summary>
	/// A settable text channel whose value is saved with the project.
	/// </summary>
	[Serializable]
	public class TextVariable : TextChannel, 
		ISerializable
	{
		public TextVariable ()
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
		protected TextVariable (SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// A missing "Value" entry keeps the default value.
			try {
				Value = new CyveDex.Values.Text((string)info.GetValue("Value", typeof(string)));
			} catch (SerializationException) {
			}
		}
	}
}
