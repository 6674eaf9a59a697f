/*
 * Holds one slot's setup data: its name, its bone, a default tint color and a default attachment
 * name.
 */
using System;

namespace Spine {
public class SlotData {
	internal string name;
	internal BoneData boneData;
	/// <summary>
	/// Each color channel starts at 1, so the default tint is white and fully opaque.
	/// </summary>
	internal float r = 1, g = 1, b = 1, a = 1;
	internal string attachmentName;

	public string Name { get { return name; } }
	public BoneData BoneData { get { return boneData; } }
	public float R { get { return r; } set { r = value; } }
	public float G { get { return g; } set { g = value; } }
	public float B { get { return b; } set { b = value; } }
	public float A { get { return a; } set { a = value; } }
	public string AttachmentName { get { return attachmentName; } set { attachmentName = value; } }

	public SlotData (string name, BoneData boneData) {
		// Name and bone are set only here and have no setters, so both must be supplied.
		if (name == null) throw new ArgumentNullException("name cannot be null.");
		if (boneData == null) throw new ArgumentNullException("boneData cannot be null.");
		this.name = name;
		this.boneData = boneData;
	}

	override public string ToString () {
		return name;
	}
}
}
