using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

using CyveDex.Channels;
using CyveDex.Values;

namespace CyveDex.Logic.Expressions
{
	/// <summary>
	/// A formula over other channels' names. Connect finds the names and follows those channels;
	/// each time one of them changes, the value is worked out again and ValueChanged raised.
	/// </summary>
	/// <remarks>
	/// From the lowest binding: or; and; not; = &lt;&gt; &lt; &gt; &lt;= &gt;=; + -; * /; unary -.
	/// Numbers are written in the invariant culture and text in double quotes; + joins text when
	/// either side is text. A formula that does not parse, a name that is not found or a channel
	/// that is not connected gives Values.NotConnected.
	/// </remarks>
	public class Expression
	{
		// numbers, text in quotes, names, two-character operators, then any other single character
		private static readonly Regex tokenPattern = new Regex(
			"[0-9]+(\\.[0-9]+)?|\"[^\"]*\"|[\\p{L}_][\\p{L}\\p{Nd}_.]*|<=|>=|<>|\\S");
		private static readonly string[] keywords = { "and", "or", "not", "true", "false" };

		private string text = "";
		private Value value = CyveDex.Values.Values.NotConnected;
		private List<string> tokens = new List<string>();
		private Dictionary<string, IChannel> channels = new Dictionary<string, IChannel>();
		private int position;

		public event ObjectSearchEventHandler ObjectSearch;
		public event ValueChangedEventHandler ValueChanged;

		public Expression ()
		{
		}

		public string Text
		{
			get { return text; }
			set { text = value; }
		}

		public Value Value
		{
			get { return value; }
		}

		/// <summary>
		/// Reads the text, finds and follows each channel it names, and works out the value.
		/// </summary>
		public void Connect ()
		{
			Disconnect();
			lock (this) {
				ObjectSearchEventHandler search = ObjectSearch;
				foreach (Match match in tokenPattern.Matches(text)) {
					string token = match.Value;
					tokens.Add(token);
					// a name that is not a keyword is looked up, each one once
					if ((char.IsLetter(token[0]) || token[0] == '_') && Array.IndexOf(keywords, token.ToLowerInvariant()) < 0
						&& !channels.ContainsKey(token) && search != null) {
						IChannel channel = search(token) as IChannel;
						if (channel != null) {
							channels.Add(token, channel);
							channel.ValueChanged += new ValueChangedEventHandler(Channel_OnValueChanged);
						}
					}
				}
				value = Evaluate();
			}
		}

		public void Disconnect ()
		{
			lock (this) {
				foreach (IChannel channel in channels.Values) {
					channel.ValueChanged -= new ValueChangedEventHandler(Channel_OnValueChanged);
				}
				channels.Clear();
				tokens.Clear();
			}
		}

		private void Channel_OnValueChanged (IChannel sender, Value newVal)
		{
			Value result;
			lock (this) {
				value = Evaluate();
				result = value;
			}
			ValueChangedEventHandler handler = ValueChanged;
			if (handler != null) {
				handler(null, result);
			}
		}

		private Value Evaluate ()
		{
			foreach (IChannel channel in channels.Values) {
				if (channel.Value is NotConnected) {
					return CyveDex.Values.Values.NotConnected;
				}
			}
			try {
				position = 0;
				Value result = Or();
				if (position == tokens.Count) {
					return result;
				}
			} catch (FormatException) {
			} catch (InvalidCastException) {
			}
			return CyveDex.Values.Values.NotConnected;
		}

		private Value Or ()
		{
			Value left = And();
			while (Accept("or")) {
				Value right = And();
				left = Truth(left.ToBoolean(null) || right.ToBoolean(null));
			}
			return left;
		}

		private Value And ()
		{
			Value left = Not();
			while (Accept("and")) {
				Value right = Not();
				left = Truth(left.ToBoolean(null) && right.ToBoolean(null));
			}
			return left;
		}

		private Value Not ()
		{
			if (Accept("not")) {
				return Truth(!Not().ToBoolean(null));
			}
			return Comparison();
		}

		private Value Comparison ()
		{
			Value left = Additive();
			if (Accept("=")) {
				return Truth(Order(left, Additive()) == 0);
			}
			if (Accept("<>")) {
				return Truth(Order(left, Additive()) != 0);
			}
			if (Accept("<")) {
				return Truth(Order(left, Additive()) < 0);
			}
			if (Accept(">")) {
				return Truth(Order(left, Additive()) > 0);
			}
			if (Accept("<=")) {
				return Truth(Order(left, Additive()) <= 0);
			}
			if (Accept(">=")) {
				return Truth(Order(left, Additive()) >= 0);
			}
			return left;
		}

		private Value Additive ()
		{
			Value left = Multiplicative();
			while (true) {
				if (Accept("+")) {
					Value right = Multiplicative();
					if (left is CyveDex.Values.Text || right is CyveDex.Values.Text) {
						left = new CyveDex.Values.Text(left.ToString() + right.ToString());
					} else {
						left = new CyveDex.Values.Double(left.ToDouble(null) + right.ToDouble(null));
					}
				} else if (Accept("-")) {
					left = new CyveDex.Values.Double(left.ToDouble(null) - Multiplicative().ToDouble(null));
				} else {
					return left;
				}
			}
		}

		private Value Multiplicative ()
		{
			Value left = Unary();
			while (true) {
				if (Accept("*")) {
					left = new CyveDex.Values.Double(left.ToDouble(null) * Unary().ToDouble(null));
				} else if (Accept("/")) {
					left = new CyveDex.Values.Double(left.ToDouble(null) / Unary().ToDouble(null));
				} else {
					return left;
				}
			}
		}

		private Value Unary ()
		{
			if (Accept("-")) {
				return new CyveDex.Values.Double(-Unary().ToDouble(null));
			}
			return Primary();
		}

		private Value Primary ()
		{
			if (position == tokens.Count) {
				throw new FormatException("The formula ends too early.");
			}
			string token = tokens[position++];
			IChannel channel;
			if (token.Length > 1 && token[0] == '"') {
				return new CyveDex.Values.Text(token.Substring(1, token.Length - 2));
			} else if (char.IsDigit(token[0])) {
				return new CyveDex.Values.Double(double.Parse(token, CultureInfo.InvariantCulture));
			} else if (token == "(") {
				Value inner = Or();
				if (!Accept(")")) {
					throw new FormatException("A ')' is missing.");
				}
				return inner;
			} else if (Matches(token, "true")) {
				return CyveDex.Values.Values.True;
			} else if (Matches(token, "false")) {
				return CyveDex.Values.Values.False;
			} else if (channels.TryGetValue(token, out channel)) {
				return channel.Value;
			}
			throw new FormatException("'" + token + "' is not a value or a channel that was found.");
		}

		/// <summary>
		/// Takes the next token when it is the one expected, in any case.
		/// </summary>
		private bool Accept (string expected)
		{
			if (position < tokens.Count && Matches(tokens[position], expected)) {
				position++;
				return true;
			}
			return false;
		}

		private static bool Matches (string token, string expected)
		{
			return string.Equals(token, expected, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Numbers compare as numbers, anything else as text.
		/// </summary>
		private static int Order (Value left, Value right)
		{
			if (left is CyveDex.Values.Double && right is CyveDex.Values.Double) {
				return left.ToDouble(null).CompareTo(right.ToDouble(null));
			}
			return string.CompareOrdinal(left.ToString(), right.ToString());
		}

		private static Value Truth (bool b)
		{
			return b ? CyveDex.Values.Values.True : CyveDex.Values.Values.False;
		}
	}
}
