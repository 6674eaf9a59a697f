using UnityEngine;

/// <summary>
/// Holds the skeleton made from skeletonDataAsset and calls UpdateSkeleton every frame. The skeleton
/// is made in Awake, so other scripts' Start can use it; a data asset set after Awake makes it on
/// the first Update. Drawing the skeleton's mesh is the renderer's part.
/// </summary>
public class SkeletonComponent : MonoBehaviour {
	public SkeletonDataAsset skeletonDataAsset;
	public Spine.Skeleton skeleton;
	public float timeScale = 1;

	void Awake () {
		if (skeletonDataAsset != null) Initialize();
	}

	public virtual void Initialize () {
		skeleton = new Spine.Skeleton(skeletonDataAsset.GetSkeletonData());
	}

	public virtual void UpdateSkeleton () {
	}

	void Update () {
		if (skeleton == null) {
			if (skeletonDataAsset == null) return;
			Initialize();
		}
		UpdateSkeleton();
	}
}
