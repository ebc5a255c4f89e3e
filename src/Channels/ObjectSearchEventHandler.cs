using System;

namespace CyveDex.Channels
{
	/// <summary>
	/// Finds an object of the project by its name; null when there is none.
	/// </summary>
	public delegate object ObjectSearchEventHandler (string name);
}
