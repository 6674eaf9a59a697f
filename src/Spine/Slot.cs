using System;

namespace Spine {
	/// <summary>
	/// A skeleton's slot and the attachment it shows: the image name the skin gives the attachment,
	/// null for none.
	/// </summary>
	public class Slot {
		public SlotData Data { get; private set; }
		public string Attachment { get; set; }

		public Slot (SlotData data) {
			if (data == null) throw new ArgumentNullException("data cannot be null.");
			Data = data;
		}
	}
}
