/*
 * Boolean channel whose value is computed by an Expression built from stored text. The expression
 * looks up the names it refers to through this channel's OnObjectSearch. Connect attaches it and
 * copies its current result, and each ValueChanged it raises afterwards is written into Value
 * until Disconnect detaches it. Only the expression text is serialized, so the result is rebuilt
 * on the next Connect.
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
	public class BooleanExpression : BooleanChannel,
		ISerializable
	{
		private Expression expression;
        
		public BooleanExpression ()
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
		protected BooleanExpression (SerializationInfo info, StreamingContext context) : base(info, context)
		{
			expression = new Expression();
			try {
				expression.Text = (string)info.GetValue("Text", typeof(string));
			} catch (SerializationException) {
			}
			// The text is restored before the search handler is attached; a missing Text entry
			// leaves the expression with its default text.
			expression.ObjectSearch += new ObjectSearchEventHandler(OnObjectSearch);
		}

		[Category("BooleanExpression"), Description("Expression text")]
		public string Text
		{ 
			get { return expression.Text; } 
			set { 
				// Assigning the same text again does nothing and raises no PropertyChanged.
				if (expression.Text != value) {
					expression.Text = value; 
					OnPropertyChanged("Text");
				}
			}
		}
		/// <summary>
		/// Only the getter is overridden, to change the grid attributes; assignments such as the
		/// one in Connect still use the inherited setter.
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
			// The current result is copied before subscribing, so the channel has a value even if
			// the expression never raises a change.
			Value = expression.Value;
			expression.ValueChanged += new ValueChangedEventHandler(Expression_OnValueChanged);
		}

		public override void Disconnect()
		{
			// A newly built delegate removes the earlier one because delegates with the same
			// target and method compare equal.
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
