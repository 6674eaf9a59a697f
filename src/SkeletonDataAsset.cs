/*
 * Turns a Spine skeleton JSON text into SkeletonData on first request and keeps it, along with one
 * AnimationStateData built on that same data. ReadSkeletonData reads bones, slots, skins and
 * animations in that order, because each later section names bones or slots from the earlier ones,
 * and an unknown name throws ArgumentException. ReadAnimation turns each bone's keyframe lists
 * into timelines, with ReadCurve adding easing, while GetString and GetFloat supply defaults for
 * missing fields.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;
using Spine;

/// <summary>
/// A skeleton's Spine JSON, read once into SkeletonData: bones (parent, x, y, rotation, scaleX,
/// scaleY), slots (bone, setup attachment), skins (slot, then attachment name, then the image
/// "name", which defaults to the attachment name) and animations with bone "rotate" (angle),
/// "translate" and "scale" (x, y) keyframes, each with an optional "curve": "stepped" or
/// [cx1, cy1, cx2, cy2]. Slot timelines are not read. The mix table is shared by every user of the
/// asset.
/// </summary>
public class SkeletonDataAsset : ScriptableObject {
	public TextAsset skeletonJSON;

	/// <summary>
	/// Null until the first GetSkeletonData; after that the JSON is not read again, even if
	/// skeletonJSON changes.
	/// </summary>
	private SkeletonData skeletonData;
	private AnimationStateData stateData;

	public SkeletonData GetSkeletonData () {
		if (skeletonData == null) skeletonData = ReadSkeletonData(skeletonJSON.text);
		return skeletonData;
	}

	public AnimationStateData GetAnimationStateData () {
		if (stateData == null) stateData = new AnimationStateData(GetSkeletonData());
		return stateData;
	}

	static SkeletonData ReadSkeletonData (string json) {
		SkeletonData data = new SkeletonData();
		// Malformed text makes Parse throw a JsonException; the document is disposed when reading
		// ends.
		using (JsonDocument document = JsonDocument.Parse(json)) {
			JsonElement root = document.RootElement;
			JsonElement map;

			if (root.TryGetProperty("bones", out map)) {
				foreach (JsonElement boneMap in map.EnumerateArray()) {
					BoneData parent = null;
					string parentName = GetString(boneMap, "parent");
					// FindBoneIndex only sees bones already added, so a parent must come earlier
					// in the array than its children.
					if (parentName != null) parent = data.Bones[FindBoneIndex(data, parentName)];
					BoneData boneData = new BoneData(GetString(boneMap, "name"), parent);
					boneData.X = GetFloat(boneMap, "x", 0);
					boneData.Y = GetFloat(boneMap, "y", 0);
					boneData.Rotation = GetFloat(boneMap, "rotation", 0);
					boneData.ScaleX = GetFloat(boneMap, "scaleX", 1);
					boneData.ScaleY = GetFloat(boneMap, "scaleY", 1);
					data.Bones.Add(boneData);
				}
			}

			if (root.TryGetProperty("slots", out map)) {
				foreach (JsonElement slotMap in map.EnumerateArray()) {
					SlotData slotData = new SlotData(GetString(slotMap, "name"), data.Bones[FindBoneIndex(data, GetString(slotMap, "bone"))]);
					slotData.AttachmentName = GetString(slotMap, "attachment");
					data.Slots.Add(slotData);
				}
			}

			if (root.TryGetProperty("skins", out map)) {
				foreach (JsonProperty skinMap in map.EnumerateObject()) {
					Skin skin = new Skin(skinMap.Name);
					foreach (JsonProperty slotMap in skinMap.Value.EnumerateObject()) {
						int slotIndex = data.FindSlotIndex(slotMap.Name);
						if (slotIndex == -1) throw new ArgumentException("Slot not found: " + slotMap.Name);
						foreach (JsonProperty attachmentMap in slotMap.Value.EnumerateObject())
							skin.AddAttachment(slotIndex, attachmentMap.Name, GetString(attachmentMap.Value, "name") ?? attachmentMap.Name);
					}
					data.Skins.Add(skin);
					// Matched case-sensitively: a skin with any other name, such as "Default", is
					// only listed in Skins.
					if (skin.Name == "default") data.DefaultSkin = skin;
				}
			}

			if (root.TryGetProperty("animations", out map)) {
				foreach (JsonProperty animationMap in map.EnumerateObject())
					data.Animations.Add(ReadAnimation(animationMap.Name, animationMap.Value, data));
			}
		}
		return data;
	}

	static Spine.Animation ReadAnimation (string name, JsonElement map, SkeletonData data) {
		List<CurveTimeline> timelines = new List<CurveTimeline>();
		float duration = 0;
		JsonElement bonesMap;
		if (map.TryGetProperty("bones", out bonesMap)) {
			foreach (JsonProperty boneMap in bonesMap.EnumerateObject()) {
				int boneIndex = FindBoneIndex(data, boneMap.Name);
				foreach (JsonProperty timelineMap in boneMap.Value.EnumerateObject()) {
					// An empty key list adds no timeline and leaves the duration unchanged.
					int frameCount = timelineMap.Value.GetArrayLength();
					if (frameCount == 0) continue;
					int frameIndex = 0;
					if (timelineMap.Name == "rotate") {
						RotateTimeline timeline = new RotateTimeline(frameCount);
						timeline.BoneIndex = boneIndex;
						foreach (JsonElement frameMap in timelineMap.Value.EnumerateArray()) {
							timeline.SetFrame(frameIndex, GetFloat(frameMap, "time", 0), GetFloat(frameMap, "angle", 0));
							ReadCurve(timeline, frameIndex++, frameCount, frameMap);
						}
						timelines.Add(timeline);
						// Rotate frames take two floats each (time, angle), so the last time sits
						// at frameCount * 2 - 2: keys at 0 and 1.5 give Frames [0, 0, 1.5, 0] and
						// read index 2, which is 1.5.
						duration = Math.Max(duration, timeline.Frames[frameCount * 2 - 2]);
					} else if (timelineMap.Name == "translate" || timelineMap.Name == "scale") {
						bool scale = timelineMap.Name == "scale";
						// Scale keys default x and y to 1 and translate keys default them to 0, so
						// a key missing a value leaves that axis as it is.
						TranslateTimeline timeline = scale ? new ScaleTimeline(frameCount) : new TranslateTimeline(frameCount);
						timeline.BoneIndex = boneIndex;
						foreach (JsonElement frameMap in timelineMap.Value.EnumerateArray()) {
							timeline.SetFrame(frameIndex, GetFloat(frameMap, "time", 0), GetFloat(frameMap, "x", scale ? 1 : 0), GetFloat(frameMap, "y", scale ? 1 : 0));
							ReadCurve(timeline, frameIndex++, frameCount, frameMap);
						}
						timelines.Add(timeline);
						// Three floats per frame (time, x, y) put the last time at frameCount * 3
						// - 3.
						duration = Math.Max(duration, timeline.Frames[frameCount * 3 - 3]);
					} else
						throw new ArgumentException("Invalid timeline type for a bone: " + timelineMap.Name + " (" + boneMap.Name + ")");
				}
			}
		}
		// The duration is the latest last key over all timelines, or 0 when there are none, as in
		// the animations Scenes.SkeletonJson writes for zero seconds.
		return new Spine.Animation(name, timelines, duration);
	}

	// The curve of a keyframe shapes the change to the next one, so the last keyframe's is unused.
	static void ReadCurve (CurveTimeline timeline, int frameIndex, int frameCount, JsonElement frameMap) {
		JsonElement curve;
		// With no curve given, the timeline keeps its own default for that frame.
		if (frameIndex == frameCount - 1 || !frameMap.TryGetProperty("curve", out curve)) return;
		// Any other string is ignored; an array needs four numbers, since reading a missing index
		// throws.
		if (curve.ValueKind == JsonValueKind.String && curve.GetString() == "stepped")
			timeline.SetStepped(frameIndex);
		else if (curve.ValueKind == JsonValueKind.Array)
			timeline.SetCurve(frameIndex, curve[0].GetSingle(), curve[1].GetSingle(), curve[2].GetSingle(), curve[3].GetSingle());
	}

	static int FindBoneIndex (SkeletonData data, string boneName) {
		int index = data.FindBoneIndex(boneName);
		if (index == -1) throw new ArgumentException("Bone not found: " + boneName);
		return index;
	}

	static string GetString (JsonElement map, string name) {
		JsonElement value;
		// A present but non-string value, such as a number, counts as missing and gives null.
		return map.TryGetProperty(name, out value) && value.ValueKind == JsonValueKind.String ? value.GetString() : null;
	}

	static float GetFloat (JsonElement map, string name, float defaultValue) {
		JsonElement value;
		// A present value that is not a number, such as the string "1", makes GetSingle throw
		// rather than fall back to the default.
		return map.TryGetProperty(name, out value) ? value.GetSingle() : defaultValue;
	}
}
