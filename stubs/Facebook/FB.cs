// Stand-in for the Facebook SDK for Unity. There is no Facebook app here: Init succeeds at once,
// and logged app events and purchases are written to standard output.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
	public delegate void InitDelegate();

	public static class FB
	{
		public static bool IsInitialized { get; private set; }

		public static void Init(InitDelegate onInitComplete)
		{
			IsInitialized = true;
			onInitComplete();
		}

		public static void ActivateApp()
		{
		}

		public static void LogAppEvent(string eventName)
		{
			Console.Out.WriteLine("Facebook event " + eventName);
		}

		public static void LogPurchase(float amount, string currency, Dictionary<string, object> parameters)
		{
			Console.Out.WriteLine("Facebook purchase " + amount + " " + currency);
		}
	}
}
