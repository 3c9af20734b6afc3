/*
 * Scrolls a named texture on this object's material by scrollSpeed times frame time each frame.
 * Renderer.material is a per-object instance, so other objects keep their offsets.
 */
using UnityEngine;

public class OffsetScroll : MonoBehaviour {

	public string textureName;
	public Vector2 scrollSpeed;

	private Material material;

	void Start ()
	{
		material = GetComponent<Renderer>().material;
	}
	
	void Update ()
	{
		var offset = material.GetTextureOffset(textureName);
		offset.x += scrollSpeed.x * Time.deltaTime;
		offset.y += scrollSpeed.y * Time.deltaTime;
		material.SetTextureOffset(textureName, offset);
	}
}
