using System.Collections.Generic;

namespace Spine {
	/// <summary>
	/// Setup data shared by every skeleton of one kind: bones (parents first), slots in draw order,
	/// skins and animations. DefaultSkin is the skin named "default", null when there is none.
	/// </summary>
	public class SkeletonData {
		public List<BoneData> Bones { get; private set; }
		public List<SlotData> Slots { get; private set; }
		public List<Skin> Skins { get; private set; }
		public Skin DefaultSkin { get; set; }
		public List<Animation> Animations { get; private set; }

		public SkeletonData () {
			Bones = new List<BoneData>();
			Slots = new List<SlotData>();
			Skins = new List<Skin>();
			Animations = new List<Animation>();
		}

		/** Returns -1 when absent. */
		public int FindBoneIndex (string name) {
			for (int i = 0; i < Bones.Count; i++)
				if (Bones[i].Name == name) return i;
			return -1;
		}

		/** Returns -1 when absent. */
		public int FindSlotIndex (string name) {
			for (int i = 0; i < Slots.Count; i++)
				if (Slots[i].Name == name) return i;
			return -1;
		}

		/** Returns null when absent. */
		public Skin FindSkin (string name) {
			foreach (Skin skin in Skins)
				if (skin.Name == name) return skin;
			return null;
		}

		/** Returns null when absent. */
		public Animation FindAnimation (string name) {
			foreach (Animation animation in Animations)
				if (animation.Name == name) return animation;
			return null;
		}
	}
}
