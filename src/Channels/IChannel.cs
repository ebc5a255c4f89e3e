using System;

using CyveDex.Values;

namespace CyveDex.Channels
{
	/// <summary>
	/// A named value that others can read, set and follow.
	/// </summary>
	public interface IChannel
	{
		Value Value { get; set; }

		event ValueChangedEventHandler ValueChanged;
	}
}
