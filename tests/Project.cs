using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

using CyveDex.Channels;

namespace CyveDex.Logic.Tests
{
	/// <summary>
	/// The host's part in the tests: channels under names, their look-ups answered from the table,
	/// and the whole table saved and loaded with BinaryFormatter.
	/// </summary>
	public class Project
	{
		private Dictionary<string, Channel> channels;

		public Project ()
		{
			channels = new Dictionary<string, Channel>();
		}

		private Project (Dictionary<string, Channel> channels)
		{
			this.channels = channels;
			foreach (Channel channel in channels.Values) {
				channel.ObjectSearch += new ObjectSearchEventHandler(Find);
			}
		}

		public Channel this[string name]
		{
			get { return channels[name]; }
		}

		public T Add<T> (string name, T channel) where T : Channel
		{
			channels.Add(name, channel);
			channel.ObjectSearch += new ObjectSearchEventHandler(Find);
			return channel;
		}

		/// <summary>
		/// Saves the table and gives back a project loaded from what was saved, not yet connected.
		/// </summary>
		public Project Reload ()
		{
			BinaryFormatter formatter = new BinaryFormatter();
			MemoryStream stream = new MemoryStream();
			formatter.Serialize(stream, channels);
			stream.Position = 0;
			return new Project((Dictionary<string, Channel>)formatter.Deserialize(stream));
		}

		private object Find (string name)
		{
			Channel channel;
			channels.TryGetValue(name, out channel);
			return channel;
		}
	}
}
