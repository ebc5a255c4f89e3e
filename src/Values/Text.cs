/*
 * Wraps a string as a channel value whose text is the string itself.
 */
using System;

namespace CyveDex.Values
{
	/// <summary>
	/// A text value.
	/// </summary>
	[Serializable]
	public class Text : Value
	{
		private readonly string value;

		public Text (string value)
		{
			this.value = value;
		}

		public override string ToString ()
		{
			return value;
		}
	}
}
