using System;

namespace CyveDex.Values
{
	/// <summary>
	/// A true/false value; its two instances are Values.True and Values.False.
	/// </summary>
	[Serializable]
	public class Boolean : Value
	{
		private readonly bool value;

		internal Boolean (bool value)
		{
			this.value = value;
		}

		public override bool ToBoolean (IFormatProvider provider)
		{
			return value;
		}

		public override string ToString ()
		{
			return value.ToString();
		}
	}
}
