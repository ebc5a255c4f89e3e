/*
 * Info channel that holds the current local time and renders it as text. Each constructor
 * subscribes to Services.FastUpdater.Update, and every update replaces Value with
 * System.DateTime.Now. ToString formats that value with the Format string and a copy of the
 * culture's date formatting taken at construction. Only Format is serialized.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Globalization;
using CyveDex.Channels;
using CyveDex.Values;

namespace CyveDex.Logic.Channels
{
	[Serializable]
	public class Now : InfoChannel,
		ISerializable
	{
		private DateTimeFormatInfo info;
		private string format = "G";
		
		public Now ()
		{
			Services.FastUpdater.Update += new Updater.UpdateEventHandler(update_proc);
			// This is a private copy taken once, so later culture changes on this thread are not
			// picked up.
			info = (DateTimeFormatInfo)DateTimeFormatInfo.CurrentInfo.Clone();
		}
		
		[Category("Numeric"), Description("Format of channel.  This is used to convert the value to text. Eg. d,D,f,F,g,G,t,T,u,U")]
		public string Format
		{ 
			get { return format; } 
			set { 
				if (format != value) {
					format = value;
					OnPropertyChanged("Format");
				}
			}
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
			info.AddValue("Format", format);
		}

		// required to implement ISerializable
		// this is the useful constructor that gets data back from SerializationInfo
		protected Now (SerializationInfo info, StreamingContext context) : base(info, context)
		{
			Services.FastUpdater.Update += new Updater.UpdateEventHandler(update_proc);
			// The parameter named info hides the field, so the field is reached through this.
			this.info = (DateTimeFormatInfo)DateTimeFormatInfo.CurrentInfo.Clone();
			try {
				// If the Format entry is missing, the default "G" stays.
				format = (string)info.GetValue("Format", typeof(string));
			} catch (SerializationException) {
			}
		}
		private void update_proc ()
		{
			Value = new CyveDex.Values.DateTime(System.DateTime.Now);
		}
		public override string ToString ()
		{
			try {
				// An invalid Format string gives the exception message as the text instead of
				// throwing.
				return Value.ToString(format, info);
			} catch (System.FormatException e) {
				return e.Message;
			}
		}
	}
}
