using UnityEngine;

/// <summary>
/// The game's log.
/// </summary>
public class Logg
{
	private static readonly Logg instance = new Logg();

	public static Logg Instance
	{
		get { return instance; }
	}

	public void WriteToLog(string message)
	{
		Debug.Log(message);
	}
}
