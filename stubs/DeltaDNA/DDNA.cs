// Stand-in for the DeltaDNA analytics SDK: the SDK's entry point. There is no collection server;
// a recorded event is written to standard output as one line with its name and parameters.
using System;

namespace DeltaDNA
{
	public class DDNA
	{
		static readonly DDNA _instance = new DDNA();

		public static DDNA Instance
		{
			get { return _instance; }
		}

		public string ClientVersion
		{
			get { return "1.0"; }
		}

		public void RecordEvent(GameEvent gameEvent)
		{
			Console.Out.WriteLine("DDNA event " + gameEvent);
		}
	}
}
