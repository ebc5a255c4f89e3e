/*
 * Checks channels through a Project that plays the host: constants and variables keep their values
 * across Reload, a BooleanConstant loads from saved text, links copy their source into their
 * destination, the clock ticks and formats, and a reloaded project connects and works. Count and
 * Note record events into the two fields, and xUnit makes a new instance for each test, so both
 * start empty.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading.Tasks;

using CyveDex.Channels;
using CyveDex.Logic.Channels;
using CyveDex.Values;
using Xunit;

namespace CyveDex.Logic.Tests
{
	public class ChannelTests
	{
		/// <summary>
		/// Raised by Count once for each ValueChanged it is hooked to.
		/// </summary>
		private int changes;
		/// <summary>
		/// Note adds each property name with a trailing space, so two changes read "Source
		/// Destination ".
		/// </summary>
		private string changed = "";

		private void Count (IChannel sender, Value newVal)
		{
			changes++;
		}

		private void Note (object sender, PropertyChangedEventArgs e)
		{
			changed += e.PropertyName + " ";
		}

		[Fact]
		public void ConstantsComeBackFromTheSavedProjectAndShowReadOnly ()
		{
			Project project = new Project();
			project.Add("On", new BooleanConstant()).Value = CyveDex.Values.Values.True;
			project.Add("Gain", new NumericConstant()).Value = new CyveDex.Values.Double(2.5);
			project.Add("Unit", new TextConstant()).Value = new CyveDex.Values.Text("mm");

			// Reload serializes the table with BinaryFormatter and returns new channels, so the
			// asserts read loaded objects and not the ones set above.
			Project loaded = project.Reload();

			// The test uses Same, not Equal, so the loaded boolean must be the shared Values.True
			// instance.
			Assert.Same(CyveDex.Values.Values.True, loaded["On"].Value);
			Assert.Equal(2.5, loaded["Gain"].Value.ToDouble(null));
			Assert.Equal("mm", loaded["Unit"].Value.ToString());
			foreach (Type type in new Type[] { typeof(BooleanConstant), typeof(NumericConstant), typeof(TextConstant) }) {
				// TypeDescriptor reads the Value property as a property grid would; the type name
				// is the failure message.
				Assert.True(TypeDescriptor.GetProperties(type)["Value"].IsReadOnly, type.Name);
			}
		}

		[Fact]
		public void BooleanLoadsNumericTextAndKeepsItsStartValueWhenTheEntryIsMissing ()
		{
			// "0" must load as False and "-1.5" as True, so any nonzero number counts as true;
			// with no Value entry the start value False stays.
			Assert.Same(CyveDex.Values.Values.False, Load("0").Value);
			Assert.Same(CyveDex.Values.Values.True, Load("-1.5").Value);
			Assert.Same(CyveDex.Values.Values.False, Load(null).Value);
		}

		/// <summary>
		/// Puts the Value entry in a SerializationInfo as text, or leaves it out for null, then
		/// calls the non-public (info, context) constructor through reflection, as a formatter
		/// does.
		/// </summary>
		private static BooleanConstant Load (string saved)
		{
			SerializationInfo info = new SerializationInfo(typeof(BooleanConstant), new FormatterConverter());
			if (saved != null) {
				info.AddValue("Value", saved);
			}
			return (BooleanConstant)Activator.CreateInstance(typeof(BooleanConstant),
				BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { info, new StreamingContext() }, null);
		}

		[Fact]
		public void VariablesAreSetAndComeBackFromTheSavedProject ()
		{
			Project project = new Project();
			BooleanVariable on = project.Add("On", new BooleanVariable());
			// Hooked before the one set, so the later check of 1 means one event for that set and
			// none from Reload on this object.
			on.ValueChanged += new ValueChangedEventHandler(Count);
			on.Value = CyveDex.Values.Values.True;
			project.Add("Speed", new NumericVariable()).Value = new CyveDex.Values.Double(-3);
			project.Add("Name", new TextVariable()).Value = new CyveDex.Values.Text("arm");

			Project loaded = project.Reload();

			Assert.Equal(1, changes);
			Assert.Same(CyveDex.Values.Values.True, loaded["On"].Value);
			Assert.Equal(-3, loaded["Speed"].Value.ToDouble(null));
			Assert.Equal("arm", loaded["Name"].Value.ToString());
		}

		[Fact]
		public void LinkCarriesItsSourceIntoItsDestinationUntilDisconnected ()
		{
			Project project = new Project();
			TextVariable source = project.Add("In", new TextVariable());
			TextVariable destination = project.Add("Out", new TextVariable());
			TextLink link = project.Add("Link", new TextLink());
			source.Value = new CyveDex.Values.Text("first");
			link.Source = "In";
			link.Destination = "Out";

			// Connect must copy the source's current value into the destination at once, before
			// any further change.
			link.Connect();
			Assert.Equal("first", destination.Value.ToString());
			source.Value = new CyveDex.Values.Text("second");
			Assert.Equal("second", link.Value.ToString());
			Assert.Equal("second", destination.Value.ToString());

			// After Disconnect both link and destination read NotConnected, and "third" must no
			// longer reach the destination.
			link.Disconnect();
			Assert.IsType<NotConnected>(link.Value);
			Assert.IsType<NotConnected>(destination.Value);
			source.Value = new CyveDex.Values.Text("third");
			Assert.IsType<NotConnected>(destination.Value);
		}

		[Fact]
		public void LinkWithoutItsSourceIsNotConnectedAndFollowsOnceWhenConnectedTwice ()
		{
			Project project = new Project();
			NumericVariable source = project.Add("In", new NumericVariable());
			NumericVariable destination = project.Add("Out", new NumericVariable());
			NumericLink link = project.Add("Link", new NumericLink());
			// The project has no "Missing", so Find returns null and the link reads NotConnected.
			link.Source = "Missing";
			link.Connect();
			Assert.IsType<NotConnected>(link.Value);

			link.Source = "In";
			link.Destination = "Out";
			// Connecting twice must not follow the source twice: the one set of 4 has to give
			// exactly one change on the destination.
			link.Connect();
			link.Connect();
			destination.ValueChanged += new ValueChangedEventHandler(Count);
			source.Value = new CyveDex.Values.Double(4);
			Assert.Equal(1, changes);
			Assert.Equal(4, destination.Value.ToDouble(null));
		}

		[Fact]
		public async Task ClockShowsTheLocalTimeOnEveryTickThroughItsFormat ()
		{
			Now clock = new Now();
			clock.ValueChanged += new ValueChangedEventHandler(Count);
			clock.Format = "yyyy-MM-dd";
			// Waits at most 30 × 100 ms = 3 s for two ticks and leaves early once both have come.
			for (int i = 0; i < 30 && changes < 2; i++) {
				await Task.Delay(100);
			}
			Assert.True(changes >= 2, "ticks: " + changes);
			Assert.Equal(System.DateTime.Now.ToString("yyyy-MM-dd"), clock.ToString());

			// With a format the date cannot use, the clock's ToString gives the FormatException
			// message instead of throwing.
			clock.Format = "K";
			Assert.Equal("Input string was not in a correct format.", clock.ToString());
		}

		[Fact]
		public async Task ProjectComesBackWithFormulasAndLinkNamesAndWorks ()
		{
			Project project = new Project();
			project.Add("Speed", new NumericVariable()).Value = new CyveDex.Values.Double(3);
			project.Add("Double", new NumericExpression()).Text = "Speed * 2";
			project.Add("Shown", new NumericVariable());
			NumericLink link = project.Add("Link", new NumericLink());
			link.Source = "Double";
			link.Destination = "Shown";
			project.Add("Clock", new Now()).Format = "T";

			Project loaded = project.Reload();
			Assert.Equal("Speed * 2", ((NumericExpression)loaded["Double"]).Text);
			Assert.Equal("Double", ((NumericLink)loaded["Link"]).Source);
			Assert.Equal("Shown", ((NumericLink)loaded["Link"]).Destination);
			Assert.Equal("T", ((Now)loaded["Clock"]).Format);

			// The expression is connected before the link, so it already holds 3 × 2 = 6 when the
			// link copies it into Shown.
			loaded["Double"].Connect();
			loaded["Link"].Connect();
			Assert.Equal(6, loaded["Shown"].Value.ToDouble(null));
			// No Connect is called on the loaded clock; the test expects a DateTime from its ticks
			// within 3 s.
			for (int i = 0; i < 30 && loaded["Clock"].Value is NotConnected; i++) {
				await Task.Delay(100);
			}
			Assert.IsType<CyveDex.Values.DateTime>(loaded["Clock"].Value);
		}

		[Fact]
		public void GridPropertiesTellOfEachRealChangeOnce ()
		{
			BooleanLink link = new BooleanLink();
			BooleanExpression expression = new BooleanExpression();
			Now clock = new Now();
			link.PropertyChanged += new PropertyChangedEventHandler(Note);
			expression.PropertyChanged += new PropertyChangedEventHandler(Note);
			clock.PropertyChanged += new PropertyChangedEventHandler(Note);

			// Each property is set twice to the same value, and the expected string names each
			// once, so a set that changes nothing must raise no PropertyChanged.
			for (int i = 0; i < 2; i++) {
				link.Source = "a";
				link.Destination = "b";
				expression.Text = "a and b";
				clock.Format = "T";
			}
			Assert.Equal("Source Destination Text Format ", changed);
		}
	}
}
