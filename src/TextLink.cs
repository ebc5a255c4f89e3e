/*
 * Text channel that copies the value of a named source channel into a named destination channel.
 * Connect looks up both names through OnObjectSearch, takes the source's current text and
 * subscribes to its changes. Every value goes through the Value setter, which writes the
 * destination first and then stores the value here. Disconnect unsubscribes and leaves this
 * channel and the destination at NotConnected. Serialization keeps only the names, so the link
 * needs a Connect after loading.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

using CyveDex.Channels;
using CyveDex.Values;


namespace CyveDex.Logic.Channels
{
	[Serializable]
	public class TextLink : TextChannel, 
		ISerializable
	{
		/// <summary>
		/// Set by Connect and cleared by Disconnect, so Connect knows to remove an old source
		/// subscription and Disconnect knows whether anything needs undoing.
		/// </summary>
		private bool connected = false;
		private string source = null;
		private string destination = null;
		private IChannel sourceChannel = null;
		private IChannel destinationChannel = null;
		
		public TextLink()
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
			info.AddValue("Source", this.source);
			info.AddValue("Destination", this.destination);
		}

		// required to implement ISerializable
		// this is the useful constructor that gets data back from SerializationInfo
		protected TextLink (SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// The names are read in separate blocks, so a missing entry leaves only that name
			// null.
			try {
				source = (string)info.GetValue("Source", typeof(string));
			} catch {
			} 
			try {
				destination = (string)info.GetValue("Destination", typeof(string));
			} catch {
			}
		}
        
		[Category("Link"), Description("Name of source channel")]
		public string Source
		{ 
			get { return source; } 
			set { 
				if (source != value) {
					source = value;
					OnPropertyChanged("Source");
				}
			}
		}
        
		[Category("Link"), Description("Name of destination channel")]
		public string Destination
		{ 
			get { return destination; } 
			set { 
				if (destination != value) {
					destination = value;
					OnPropertyChanged("Destination");
				}
			}
		}
        
		[Category("Channel"), Description("The value of this channel. ")]
		public override Value Value
		{ 
			get { return base.Value; }
			set {
                
				// The destination receives the value first; with no destination found, the value
				// is only stored here.
				if (destinationChannel != null) {
					destinationChannel.Value = value;
				}
				base.Value = value;
			}
		}
        
		public override void Connect()
		{
			base.Connect();
			lock (this) {
				// disconnect old source channel
				if (connected) {
					if (sourceChannel != null) {
						sourceChannel.ValueChanged -= new ValueChangedEventHandler(Source_OnValueChanged);
					}
				}
            
				// connect the destination channel
				destinationChannel = null;
				// The destination is looked up before the source, so the source text copied below
				// already reaches it; an empty or unmatched name leaves it null.
				if (destination != null && destination.Length > 0) {
					destinationChannel = OnObjectSearch(destination) as IChannel;
				}
            
				// connect the source channel
				if (source != null && source.Length > 0) {
					sourceChannel = OnObjectSearch(source) as IChannel;
					if (sourceChannel != null) {
						// Example: a source holding "on" makes the destination and then this
						// channel "on". An unmatched source sets both to NotConnected, and an
						// empty Source keeps the current value.
						Value = sourceChannel.Value;
						sourceChannel.ValueChanged += new ValueChangedEventHandler(Source_OnValueChanged);
					} else {
						Value = CyveDex.Values.Values.NotConnected;
					}
				}
				connected = true;
			}
		}

		public override void Disconnect()
		{
			base.Disconnect();
			lock (this) {
				if (connected) {
					if (sourceChannel != null) {
						sourceChannel.ValueChanged -= new ValueChangedEventHandler(Source_OnValueChanged);
					}
					// The destination is still assigned here, so it also receives NotConnected
					// before both references are cleared.
					Value = CyveDex.Values.Values.NotConnected;
					sourceChannel = null;
					destinationChannel = null;
					connected = false;
				}
			}
		}

		void Source_OnValueChanged (IChannel sender, Value newVal)
		{
			Value = newVal;
		}
	}
}
