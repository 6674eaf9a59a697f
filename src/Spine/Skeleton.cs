using System;
using System.Collections.Generic;

namespace Spine {
	/// <summary>
	/// One posed instance of a SkeletonData: its bones and slots start in the setup pose, the slots
	/// showing their setup attachments from the default skin. A is the alpha it is drawn with.
	/// </summary>
	public class Skeleton {
		private Skin skin;

		public SkeletonData Data { get; private set; }
		public List<Bone> Bones { get; private set; }
		public List<Slot> Slots { get; private set; }
		public float A { get; set; }
		public bool FlipX { get; set; }

		public Skeleton (SkeletonData data) {
			if (data == null) throw new ArgumentNullException("data cannot be null.");
			Data = data;
			Bones = new List<Bone>();
			foreach (BoneData boneData in data.Bones)
				Bones.Add(new Bone(boneData));
			Slots = new List<Slot>();
			foreach (SlotData slotData in data.Slots)
				Slots.Add(new Slot(slotData));
			A = 1;
			SetSlotsToSetupPose();
		}

		public void SetToSetupPose () {
			SetBonesToSetupPose();
			SetSlotsToSetupPose();
		}

		public void SetBonesToSetupPose () {
			foreach (Bone bone in Bones)
				bone.SetToSetupPose();
		}

		/** Each slot shows its setup attachment as the current skin gives it, else as the default
		 * skin does, else nothing. */
		public void SetSlotsToSetupPose () {
			for (int i = 0; i < Slots.Count; i++) {
				string name = Slots[i].Data.AttachmentName;
				Slots[i].Attachment = name == null ? null : GetAttachment(i, name);
			}
		}

		/** Returns null when absent. */
		public Bone FindBone (string boneName) {
			foreach (Bone bone in Bones)
				if (bone.Data.Name == boneName) return bone;
			return null;
		}

		/** The skin's attachments show from the next SetSlotsToSetupPose or SetAttachment. */
		public void SetSkin (string skinName) {
			Skin newSkin = Data.FindSkin(skinName);
			if (newSkin == null) throw new ArgumentException("Skin not found: " + skinName);
			skin = newSkin;
		}

		/** A null attachmentName empties the slot. */
		public void SetAttachment (string slotName, string attachmentName) {
			int slotIndex = Data.FindSlotIndex(slotName);
			if (slotIndex == -1) throw new ArgumentException("Slot not found: " + slotName);
			string attachment = null;
			if (attachmentName != null) {
				attachment = GetAttachment(slotIndex, attachmentName);
				if (attachment == null) throw new ArgumentException("Attachment not found: " + attachmentName + ", for slot: " + slotName);
			}
			Slots[slotIndex].Attachment = attachment;
		}

		private string GetAttachment (int slotIndex, string attachmentName) {
			string attachment = skin == null ? null : skin.GetAttachment(slotIndex, attachmentName);
			if (attachment == null && Data.DefaultSkin != null) attachment = Data.DefaultSkin.GetAttachment(slotIndex, attachmentName);
			return attachment;
		}
	}
}
