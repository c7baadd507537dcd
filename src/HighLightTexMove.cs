/*
 * Scrolls the material's main texture by moveSpeed every frame, vertically for water and
 * horizontally otherwise, so the scroll speed depends on frame rate.
 */
using UnityEngine;

public class HighLightTexMove : MonoBehaviour {
	public Material mat;
	public bool isWater;
	private Vector2 offset;
    public float moveSpeed = 0.01f;

	void Update () {
		if (isWater)
		{
			offset = new Vector2(offset.x, offset.y + moveSpeed);
			mat.SetTextureOffset("_MainTex", offset);
		}
		else
		{
			offset = new Vector2(offset.x + moveSpeed, offset.y);
			mat.SetTextureOffset("_MainTex", offset);
		}
	}
}
