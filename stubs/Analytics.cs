// Stand-in for the analytics service: nothing is sent; each event is printed.
using System;

public static class Analytics
{
	public static void CustomEvent (string eventName) { Console.WriteLine ("Analytics: " + eventName); }
}
