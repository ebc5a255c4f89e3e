/*
 * Wraps a double as a channel value that reads back as a number.
 */
using System;
using System.Globalization;

namespace CyveDex.Values
{
	/// <summary>
	/// A numeric value.
	/// </summary>
	[Serializable]
	public class Double : Value
	{
		private readonly double value;

		public Double (double value)
		{
			this.value = value;
		}

		public override double ToDouble (IFormatProvider provider)
		{
			return value;
		}

		public override string ToString ()
		{
			// The invariant culture makes 2.5 print as "2.5" on any machine.
			return value.ToString(CultureInfo.InvariantCulture);
		}
	}
}
