using System;
using System.Threading;

namespace CyveDex.Channels
{
	/// <summary>
	/// Raises Update on a timer, from the moment it is created.
	/// </summary>
	public class Updater
	{
		public delegate void UpdateEventHandler ();

		public event UpdateEventHandler Update;

		// held here so that the timer is not collected while the updater lives
		private Timer timer;

		/// <param name="interval">Milliseconds between two updates.</param>
		public Updater (int interval)
		{
			timer = new Timer(new TimerCallback(Tick), null, interval, interval);
		}

		private void Tick (object state)
		{
			UpdateEventHandler handler = Update;
			if (handler != null) {
				handler();
			}
		}
	}
}
