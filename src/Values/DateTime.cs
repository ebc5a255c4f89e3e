using System;

namespace CyveDex.Values
{
	/// <summary>
	/// A date and time value, shown through a date and time format string.
	/// </summary>
	[Serializable]
	public class DateTime : Value
	{
		private readonly System.DateTime value;

		public DateTime (System.DateTime value)
		{
			this.value = value;
		}

		/// <summary>
		/// A format string that a date cannot use throws FormatException.
		/// </summary>
		public override string ToString (string format, IFormatProvider provider)
		{
			return value.ToString(format, provider);
		}

		public override string ToString ()
		{
			return value.ToString();
		}
	}
}
