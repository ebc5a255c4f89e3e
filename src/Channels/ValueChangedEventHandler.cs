/*
 * Declares the handler for ValueChanged; an Expression passes null as the sender.
 */
using System;

using CyveDex.Values;

namespace CyveDex.Channels
{
	public delegate void ValueChangedEventHandler (IChannel sender, Value newVal);
}
