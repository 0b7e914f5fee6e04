using UnityEngine;

/// <summary>
/// Serializable, so Unity saves each glyph's corners, uvs and advance with the font.
/// </summary>
[System.Serializable]
public class tk2dFontChar
{

	// in normalized space
	public Vector3 p0, p1; // relative corner positions
	public Vector3 uv0, uv1; // uvs. uv.z = texture index		
	public bool flipped; // whether uv is flipped (for a rotated rect)
	public Vector2[] gradientUv; // 0th element = start, etc
	// advance amount in unit space
	public float advance;
	// channel
	public int channel;
}
