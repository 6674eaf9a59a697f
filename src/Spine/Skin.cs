using System;
using System.Collections.Generic;

namespace Spine {
	/// <summary>
	/// Attachments by slot index and attachment name. An attachment is kept as the name of the image
	/// it shows, so one attachment name can show a different image in each skin.
	/// </summary>
	public class Skin {
		private Dictionary<KeyValuePair<int, string>, string> attachments = new Dictionary<KeyValuePair<int, string>, string>();

		public string Name { get; private set; }

		public Skin (string name) {
			if (name == null) throw new ArgumentNullException("name cannot be null.");
			Name = name;
		}

		public void AddAttachment (int slotIndex, string name, string attachment) {
			attachments[new KeyValuePair<int, string>(slotIndex, name)] = attachment;
		}

		/** Returns null when this skin has no such attachment for the slot. */
		public string GetAttachment (int slotIndex, string name) {
			string attachment;
			attachments.TryGetValue(new KeyValuePair<int, string>(slotIndex, name), out attachment);
			return attachment;
		}
	}
}
