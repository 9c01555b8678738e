/*
 * Scrolls the material's main texture diagonally by scrollSpeed offset units per second.
 */
using UnityEngine;

public class UVScroll : MonoBehaviour {
  public float scrollSpeed = 0.1f;

	void Update () {
    float offset = Time.time * scrollSpeed;
    transform.renderer.material.mainTextureOffset = new Vector2(offset, -offset);
	}
}
