using System;
using System.Runtime.Serialization;

using CyveDex.Channels;
using CyveDex.Values;


namespace CyveDex.Logic.Channels
{
	/// <summary>
	/// A settable true/false channel whose value is saved with the project.
	/// </summary>
	[Serializable]
	public class BooleanVariable : BooleanChannel, 
		ISerializable
	{
		public BooleanVariable ()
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
		protected BooleanVariable (SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// A missing "Value" entry keeps the default value.
			try {
				string v = (string)info.GetValue("Value", typeof(string));
				bool b;
				try {
					b = bool.Parse(v);
				} catch {
					// Numeric text is read as a number: "0" gives false, "3" gives true.
					b = double.Parse(v) == 0 ? false : true;
				}
				Value = b ? CyveDex.Values.Values.True : CyveDex.Values.Values.False;
			} catch (SerializationException) {
			}
		}
	}
}
