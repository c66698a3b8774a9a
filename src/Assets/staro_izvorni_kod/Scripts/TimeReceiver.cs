using System;

/// <summary>
/// Gives the current date to the callers that need the time (lives, super spins, gifts).
/// </summary>
public class TimeReceiver
{
	public static TimeReceiver instance = new TimeReceiver();

	public void getDate(Action<DateTime> callback)
	{
		callback(DateTime.Now);
	}
}
