/*
 * Tests formulas: an expression channel follows its channels until disconnected; unknown names,
 * unconnected channels and bad text give NotConnected; and the parser keeps its binding and
 * conversion rules.
 */
using System;

using CyveDex.Logic.Channels;
using CyveDex.Logic.Expressions;
using CyveDex.Values;
using Xunit;

namespace CyveDex.Logic.Tests
{
	public class ExpressionTests
	{
		[Fact]
		public void ExpressionFollowsItsChannelsUntilDisconnected ()
		{
			Project project = new Project();
			NumericVariable speed = project.Add("Speed", new NumericVariable());
			// The dotted name is one token, since the name pattern allows dots after the first
			// character.
			NumericVariable gain = project.Add("Motor.Gain", new NumericVariable());
			BooleanExpression fast = project.Add("Fast", new BooleanExpression());
			speed.Value = new CyveDex.Values.Double(3);
			gain.Value = new CyveDex.Values.Double(2);
			fast.Text = "Speed * Motor.Gain > 10";

			fast.Connect();
			// 3 × 2 = 6 is not above 10, so False; with Speed at 6, 12 > 10 gives True.
			Assert.Same(CyveDex.Values.Values.False, fast.Value);
			speed.Value = new CyveDex.Values.Double(6);
			Assert.Same(CyveDex.Values.Values.True, fast.Value);

			fast.Disconnect();
			speed.Value = new CyveDex.Values.Double(1);
			// After Disconnect the last result stays True, though 1 × 2 would now be False.
			Assert.Same(CyveDex.Values.Values.True, fast.Value);
		}

		[Fact]
		public void ExpressionIsNotConnectedForAMissingNameOrTextThatDoesNotParse ()
		{
			Project project = new Project();
			project.Add("Lost", new TextLink()).Source = "Nowhere";
			project["Lost"].Connect();
			// An unknown name, a NotConnected link, a missing ')', two values with no operator, a
			// character no rule takes, and empty text.
			foreach (string text in new string[] { "Missing + 1", "Lost + \"x\"", "(1 + 2", "1 2", "# 1", "" }) {
				// The text is also the channel's name, so each Add gets its own key.
				TextExpression expression = project.Add(text, new TextExpression());
				expression.Text = text;
				expression.Connect();
				Assert.IsType<NotConnected>(expression.Value);
			}
		}

		[Fact]
		public void OperatorsBindAndConvertByTheirRules ()
		{
			Assert.Equal("7", Evaluate("1 + 2 * 3"));
			Assert.Equal("-6", Evaluate("-(1 + 2) * 2"));
			Assert.Equal("1.5", Evaluate("10 / 4 - 1"));
			Assert.Equal("a1.5", Evaluate("\"a\" + 1.5"));
			Assert.Equal("True", Evaluate("1 < 2 and not 2 <= 1 or false"));
			Assert.Equal("False", Evaluate("true and (10 < 9 or \"b\" <> \"b\")"));
			Assert.Equal("True", Evaluate("(2 >= 2) = (3 > 1)"));
			Assert.Equal("Not connected", Evaluate("true + 1"));
		}

		private static string Evaluate (string text)
		{
			// With no ObjectSearch handler, only literals can be evaluated.
			Expression expression = new Expression();
			expression.Text = text;
			expression.Connect();
			return expression.Value.ToString();
		}
	}
}
