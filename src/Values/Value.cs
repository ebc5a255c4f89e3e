using System;

namespace CyveDex.Values
{
	/// <summary>
	/// The value of a channel. It converts to text and to a number through IConvertible, so a
	/// saved value reads back as either; a conversion that makes no sense throws
	/// InvalidCastException.
	/// </summary>
	[Serializable]
	public abstract class Value : IConvertible
	{
		public abstract override string ToString ();

		/// <summary>
		/// The value as text in the given format; a value without formats of its own gives its
		/// plain text.
		/// </summary>
		public virtual string ToString (string format, IFormatProvider provider)
		{
			return ToString();
		}

		public string ToString (IFormatProvider provider)
		{
			return ToString();
		}

		public virtual double ToDouble (IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		public virtual bool ToBoolean (IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		public TypeCode GetTypeCode ()
		{
			return TypeCode.Object;
		}

		// the other number types go through the double
		public byte ToByte (IFormatProvider provider)
		{
			return Convert.ToByte(ToDouble(provider));
		}

		public sbyte ToSByte (IFormatProvider provider)
		{
			return Convert.ToSByte(ToDouble(provider));
		}

		public short ToInt16 (IFormatProvider provider)
		{
			return Convert.ToInt16(ToDouble(provider));
		}

		public ushort ToUInt16 (IFormatProvider provider)
		{
			return Convert.ToUInt16(ToDouble(provider));
		}

		public int ToInt32 (IFormatProvider provider)
		{
			return Convert.ToInt32(ToDouble(provider));
		}

		public uint ToUInt32 (IFormatProvider provider)
		{
			return Convert.ToUInt32(ToDouble(provider));
		}

		public long ToInt64 (IFormatProvider provider)
		{
			return Convert.ToInt64(ToDouble(provider));
		}

		public ulong ToUInt64 (IFormatProvider provider)
		{
			return Convert.ToUInt64(ToDouble(provider));
		}

		public float ToSingle (IFormatProvider provider)
		{
			return Convert.ToSingle(ToDouble(provider));
		}

		public decimal ToDecimal (IFormatProvider provider)
		{
			return Convert.ToDecimal(ToDouble(provider));
		}

		public char ToChar (IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		public System.DateTime ToDateTime (IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		public object ToType (Type conversionType, IFormatProvider provider)
		{
			throw new InvalidCastException();
		}
	}
}
