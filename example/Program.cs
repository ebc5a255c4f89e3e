using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;

using CyveDex.Channels;
using CyveDex.Logic.Channels;

namespace CyveDex.Logic.Example
{
	/// <summary>
	/// Plays the host's part: channels of each kind under names, their name look-ups answered from
	/// the table, a variable set from each number on the command line, then the project saved,
	/// loaded and connected again.
	/// </summary>
	class Program
	{
		private static Dictionary<string, Channel> project = new Dictionary<string, Channel>();

		static void Main (string[] args)
		{
			BooleanConstant enabled = new BooleanConstant();
			enabled.Value = CyveDex.Values.Values.True;
			project.Add("Enabled", enabled);
			NumericConstant gain = new NumericConstant();
			gain.Value = new CyveDex.Values.Double(2);
			project.Add("Gain", gain);
			TextConstant unit = new TextConstant();
			unit.Value = new CyveDex.Values.Text("mm/s");
			project.Add("Unit", unit);

			NumericVariable speed = new NumericVariable();
			project.Add("Speed", speed);
			project.Add("Output", new NumericVariable());
			project.Add("Alarm", new BooleanVariable());
			project.Add("Display", new TextVariable());

			NumericExpression scaled = new NumericExpression();
			scaled.Text = "Speed * Gain";
			project.Add("Scaled", scaled);
			BooleanExpression tooFast = new BooleanExpression();
			tooFast.Text = "Scaled > 10 and Enabled";
			project.Add("TooFast", tooFast);
			TextExpression report = new TextExpression();
			report.Text = "\"speed \" + Scaled + \" \" + Unit";
			project.Add("Report", report);

			NumericLink toOutput = new NumericLink();
			toOutput.Source = "Scaled";
			toOutput.Destination = "Output";
			project.Add("ToOutput", toOutput);
			BooleanLink toAlarm = new BooleanLink();
			toAlarm.Source = "TooFast";
			toAlarm.Destination = "Alarm";
			project.Add("ToAlarm", toAlarm);
			TextLink toDisplay = new TextLink();
			toDisplay.Source = "Report";
			toDisplay.Destination = "Display";
			project.Add("ToDisplay", toDisplay);

			project.Add("Clock", new Now());

			Connect();
			Print("Connected");
			foreach (string arg in args) {
				speed.Value = new CyveDex.Values.Double(double.Parse(arg, CultureInfo.InvariantCulture));
				Print("Speed set to " + arg);
			}

			string file = Path.Combine(Path.GetTempPath(), "cyvedex-channels-example.bin");
			BinaryFormatter formatter = new BinaryFormatter();
			using (FileStream stream = File.Create(file)) {
				formatter.Serialize(stream, project);
			}
			using (FileStream stream = File.OpenRead(file)) {
				project = (Dictionary<string, Channel>)formatter.Deserialize(stream);
			}
			Connect();
			Print("Saved to " + file + ", loaded and connected again");
		}

		/// <summary>
		/// Answers every channel's name look-ups from the table, then connects them all.
		/// </summary>
		static void Connect ()
		{
			foreach (Channel channel in project.Values) {
				channel.ObjectSearch += new ObjectSearchEventHandler(Find);
			}
			foreach (Channel channel in project.Values) {
				channel.Connect();
			}
			// gives the clock a tick of the fast updater
			Thread.Sleep(300);
		}

		static object Find (string name)
		{
			Channel channel;
			project.TryGetValue(name, out channel);
			return channel;
		}

		static void Print (string title)
		{
			Console.WriteLine(title + ":");
			foreach (KeyValuePair<string, Channel> entry in project) {
				// the clock shows its value through its own format
				string text = entry.Value is Now ? entry.Value.ToString() : entry.Value.Value.ToString();
				Console.WriteLine("  {0,-10} {1,-18} {2}", entry.Key, entry.Value.GetType().Name, text);
			}
		}
	}
}
