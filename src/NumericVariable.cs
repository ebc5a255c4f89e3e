using System;
using System.Runtime.Serialization;

using CyveDex.Channels;
using CyveDex.Values;


namespace CyveDex.Logic.Channels
{
	/// <summary>
	/// A settable numeric channel whose value is saved with the project.
	/// </summary>
	[Serializable]
	public class NumericVariable : NumericChannel, 
		ISerializable
	{
		public NumericVariable ()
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
		protected NumericVariable (SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// Any failure while reading, not just a missing entry, leaves the default value in
			// place.
			try {
				Value = new CyveDex.Values.Double((double)info.GetValue("Value", typeof(double)));
			} catch (SerializationException) {
			} catch (Exception) {
			}
		}
	}
}
