/*
 * Points Spine atlas pages at Unity materials the atlas asset already holds, by matching each
 * page's texture file name, rather than loading image files.
 */
using UnityEngine;
using Spine;
using System.IO;

public class MaterialsTextureLoader : TextureLoader {
	private AtlasAsset atlasAsset;

	public MaterialsTextureLoader (AtlasAsset atlasAsset) {
		this.atlasAsset = atlasAsset;
	}

    #region TextureLoader implementation

    public void Load (AtlasPage page, string path) {
		var name = Path.GetFileNameWithoutExtension(path);
		Material material = null;
		foreach (var m in atlasAsset.materials) {
			// Only the bare file name is compared; for example, path "atlas/goblins.png" matches a
			// main texture named "goblins", and the first match wins.
			if (m.mainTexture.name == name) {
				material = m;
				break;
			}
		}
	
		// Without a match, the page gets no renderer object or size, and only a warning is logged.
		if (material == null) {
			Debug.LogWarning("Material with texture name \"" + name + "\" not found for atlas asset: " + atlasAsset.name, atlasAsset);
			return;
		}

		page.rendererObject = material;
		page.width = material.mainTexture.width;
		page.height = material.mainTexture.height;
	}

	/// <summary>
	/// Materials come from the atlas asset, so nothing is freed here.
	/// </summary>
	public void Unload (object texture) {
	}

	#endregion
}
