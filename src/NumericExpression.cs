/*
 * Numeric channel whose value is the result of an Expression parsed from stored text. Names inside
 * the expression are found through this channel's OnObjectSearch. Connect attaches the expression
 * and seeds Value from it. Each later ValueChanged from the expression overwrites Value until
 * Disconnect unsubscribes and detaches it. Serialization keeps only the text, so the number is
 * computed again after loading and connecting.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

using CyveDex.Channels;
using CyveDex.Values;
using CyveDex.Logic.Expressions;

namespace CyveDex.Logic.Channels
{
	[Serializable]
	public class NumericExpression : NumericChannel,
		ISerializable
	{
		private Expression expression;
        
		public NumericExpression ()
		{
			expression = new Expression();
			expression.ObjectSearch += new ObjectSearchEventHandler(OnObjectSearch);
		}
		
		// this is required to implement ISerializable
		void ISerializable.GetObjectData (SerializationInfo info, 
			StreamingContext context)
		{
			GetObjectData(info, context);
		}
		
		// this is required to implement ISerializable
		protected void GetObjectData (SerializationInfo info, 
			StreamingContext context)
		{
			base.GetObjectData (info, context); // call base class

			// add values to be serialized
			info.AddValue("Text", expression.Text);		
		}

		// required to implement ISerializable
		// this is the useful constructor that gets data back from SerializationInfo
		protected NumericExpression (SerializationInfo info, StreamingContext context) : base(info, context)
		{
			expression = new Expression();
			try {
				// A missing Text entry is ignored and leaves the expression's default text; the
				// search handler is attached afterwards in both constructors.
				expression.Text = (string)info.GetValue("Text", typeof(string));
			} catch (SerializationException) {
			}
			expression.ObjectSearch += new ObjectSearchEventHandler(OnObjectSearch);
		}

		[Category("NumericExpression"), Description("Expression text")]
		public string Text
		{ 
			get { return expression.Text; } 
			set { 
				// Setting identical text is a no-op and raises no PropertyChanged.
				if (expression.Text != value) {
					expression.Text = value; 
					OnPropertyChanged("Text");
				}
			}
		}
		
		/// <summary>
		/// The override only replaces attributes; the setter comes from the base, which is what
		/// Connect and the change handler assign through.
		/// </summary>
		[Category("Channel"), Description("The value of this channel. ")]
		public override Value Value
		{ 
			get { return base.Value; }
		}
		public override void Connect()
		{
			base.Connect();
			expression.Connect();
			// The value is seeded before the handler is added, so Value is current right after
			// Connect even without a change event.
			Value = expression.Value;
			expression.ValueChanged += new ValueChangedEventHandler(Expression_OnValueChanged);
		}

		public override void Disconnect()
		{
			// Removal matches the earlier handler because delegates compare equal by target and
			// method.
			expression.ValueChanged -= new ValueChangedEventHandler(Expression_OnValueChanged);
			expression.Disconnect();
			base.Disconnect();
		}

		void Expression_OnValueChanged (IChannel sender, Value newVal)
		{
			Value = newVal;
		}
	}
}
