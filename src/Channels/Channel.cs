using System;
using System.Runtime.Serialization;
using System.ComponentModel;

using CyveDex.Values;

namespace CyveDex.Channels
{
	/// <summary>
	/// What every channel shares: its value with the event that tells of each new one, connecting,
	/// finding other objects by name through the host, and telling a property grid of changes.
	/// </summary>
	[Serializable]
	public abstract class Channel : IChannel,
		ISerializable, INotifyPropertyChanged
	{
		private Value value = CyveDex.Values.Values.NotConnected;

		public event ValueChangedEventHandler ValueChanged;
		/// <summary>
		/// Answered by the host, which knows every object of the project by its name.
		/// </summary>
		public event ObjectSearchEventHandler ObjectSearch;
		public event PropertyChangedEventHandler PropertyChanged;

		public Channel ()
		{
		}

		// this is required to implement ISerializable
		void ISerializable.GetObjectData (SerializationInfo info,
			StreamingContext context)
		{
			GetObjectData(info, context);
		}

		/// <summary>
		/// The base saves nothing: the value and settings are saved by each kind of channel, and the
		/// handlers are hooked again by the host after loading.
		/// </summary>
		protected void GetObjectData (SerializationInfo info,
			StreamingContext context)
		{
		}

		protected Channel (SerializationInfo info, StreamingContext context)
		{
		}

		/// <summary>
		/// Setting stores the value and raises ValueChanged with it.
		/// </summary>
		public virtual Value Value
		{
			get { return value; }
			set {
				this.value = value;
				ValueChangedEventHandler handler = ValueChanged;
				if (handler != null) {
					handler(this, value);
				}
			}
		}

		public virtual void Connect ()
		{
		}

		public virtual void Disconnect ()
		{
		}

		/// <summary>
		/// Asks the host for the object of this name; null when nobody answers.
		/// </summary>
		protected object OnObjectSearch (string name)
		{
			ObjectSearchEventHandler handler = ObjectSearch;
			if (handler != null) {
				return handler(name);
			}
			return null;
		}

		protected void OnPropertyChanged (string name)
		{
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null) {
				handler(this, new PropertyChangedEventArgs(name));
			}
		}
	}
}
