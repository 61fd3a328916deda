// Stand-in for the Flurry analytics SDK: an event is printed and kept in the engine stand-in's log.
using UnityEngine;

namespace Analytics {

	public class Flurry {
		public static readonly Flurry Instance = new Flurry();
		public void LogEvent(string eventName) { Engine.Print("Flurry " + eventName); }
	}
}
