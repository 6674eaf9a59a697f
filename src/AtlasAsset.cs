using System.IO;
using UnityEngine;
using Spine;

/// <summary>
/// A Spine atlas text and the materials its pages are drawn with: reading it gives each page the
/// material whose texture has the page's file name.
/// </summary>
public class AtlasAsset : ScriptableObject {
	public TextAsset atlasFile;
	public Material[] materials;

	private Atlas atlas;

	public Atlas GetAtlas () {
		if (atlas == null) atlas = new Atlas(new StringReader(atlasFile.text), new MaterialsTextureLoader(this));
		return atlas;
	}
}
