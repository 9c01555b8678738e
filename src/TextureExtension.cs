/*
 * Marks a texture as a failed WWW download by its 8x8 size alone.
 */
using UnityEngine;

public static class TextureExtension
{
	// WWWのダウンロードに失敗した時に返る8x8のテクスチャ
	public static bool isBogus(this Texture2D tex)
	{
		return tex.width == 8 && tex.height == 8;
	}
}
