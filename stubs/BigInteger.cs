// Stand-in for the scripts' arbitrary-precision integer class (global namespace), backed by System.Numerics.BigInteger.
using System;

public class BigInteger
{
	readonly System.Numerics.BigInteger value;

	BigInteger(System.Numerics.BigInteger value)
	{
		this.value = value;
	}

	public BigInteger(long value)
	{
		this.value = value;
	}

	public BigInteger(string text, int radix)
	{
		if (radix < 2 || radix > 36)
		{
			throw new ArgumentOutOfRangeException("radix");
		}
		text = text.Trim();
		bool negative = text.StartsWith("-");
		if (negative || text.StartsWith("+"))
		{
			text = text.Substring(1);
		}
		if (text.Length == 0)
		{
			throw new FormatException("empty number");
		}
		System.Numerics.BigInteger result = System.Numerics.BigInteger.Zero;
		foreach (char c in text)
		{
			int digit = char.IsDigit(c) ? c - '0' : char.ToLowerInvariant(c) - 'a' + 10;
			if (digit < 0 || digit >= radix)
			{
				throw new FormatException("bad digit '" + c + "' for radix " + radix);
			}
			result = result * radix + digit;
		}
		value = negative ? -result : result;
	}

	public BigInteger pow(int exponent)
	{
		return new BigInteger(System.Numerics.BigInteger.Pow(value, exponent));
	}

	public int IntValue()
	{
		return unchecked((int)(uint)(value & uint.MaxValue));
	}

	public static implicit operator BigInteger(int v) { return new BigInteger(v); }
	public static implicit operator BigInteger(long v) { return new BigInteger(v); }

	public static BigInteger operator +(BigInteger a, BigInteger b) { return new BigInteger(a.value + b.value); }
	public static BigInteger operator -(BigInteger a, BigInteger b) { return new BigInteger(a.value - b.value); }
	public static BigInteger operator *(BigInteger a, BigInteger b) { return new BigInteger(a.value * b.value); }
	public static BigInteger operator /(BigInteger a, BigInteger b) { return new BigInteger(a.value / b.value); }
	public static BigInteger operator -(BigInteger a) { return new BigInteger(-a.value); }

	public static bool operator <(BigInteger a, BigInteger b) { return a.value < b.value; }
	public static bool operator >(BigInteger a, BigInteger b) { return a.value > b.value; }
	public static bool operator <=(BigInteger a, BigInteger b) { return a.value <= b.value; }
	public static bool operator >=(BigInteger a, BigInteger b) { return a.value >= b.value; }

	public static bool operator ==(BigInteger a, BigInteger b)
	{
		if (ReferenceEquals(a, b)) return true;
		if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) return false;
		return a.value == b.value;
	}

	public static bool operator !=(BigInteger a, BigInteger b) { return !(a == b); }

	public override bool Equals(object obj)
	{
		BigInteger other = obj as BigInteger;
		return !ReferenceEquals(other, null) && other.value == value;
	}

	public override int GetHashCode()
	{
		return value.GetHashCode();
	}

	public override string ToString()
	{
		return value.ToString();
	}
}
