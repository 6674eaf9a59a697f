// A stand-in of the GameAnalytics SDK: GA.API.Design.NewEvent keeps each design event the game
// gives it in memory (GA.Events), in order, and sends nothing anywhere.
using System.Collections.Generic;
using UnityEngine;

public static class GA {

	/// <summary>One design event: its name and the value or position it came with (null if none).</summary>
	public record DesignEvent(string EventName, float? Value, Vector3? Position);

	/// <summary>The events given so far, oldest first; the host reads them.</summary>
	public static readonly List<DesignEvent> Events = new List<DesignEvent>();

	/// <summary>Forgets the events kept so far (the host calls it between runs).</summary>
	public static void Clear() {
		Events.Clear();
	}

	public static class API {

		public static class Design {

			/// <summary>An event with a number; whole numbers (counts) come here too.</summary>
			public static void NewEvent(string eventName, float eventValue) {
				Events.Add(new DesignEvent(eventName, eventValue, null));
			}

			/// <summary>An event at a position in the level.</summary>
			public static void NewEvent(string eventName, Vector3 trackPosition) {
				Events.Add(new DesignEvent(eventName, null, trackPosition));
			}
		}
	}
}
