/*
 * Serializable preset data that groups a name, material color and texture pairs, UI image sprite
 * and color pairs, and objects listed as replaced atlases.
 */
using UnityEngine;

[System.Serializable]
public struct ColorizedPreset {
	public string name;
	public MaterialColor[] materialColors;
	public ImageColor[] images;
	public Object[] replacesAtlases;
}

[System.Serializable]
public struct ImageColor {
	public UnityEngine.UI.Image image;
	public Sprite sprite;
	public Color imageColor;
}

[System.Serializable]
public struct MaterialColor  {
	public Material material;
	public Color materialColor;
	public Texture2D texture;
}
