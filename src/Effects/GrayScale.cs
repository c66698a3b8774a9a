/*
 * Gives every child sprite a gray-scale shader using the sprite texture and a ramp texture, then
 * sends rampOffset to each sprite material every frame.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Gray scale.
/// </summary>
[AddComponentMenu ("Effects/GrayScale")]
public class GrayScale:MonoBehaviour
{
	public Shader grayShader;
	public float rampOffset = 0.0f;
	public Texture rampTexture;

	IEnumerable _renderers;

	// Use this for initialization
	[ExecuteInEditMode]
	void Start ()
	{
		// Renderers are gathered only once, so children added later keep their normal look.
		_renderers = this.GetComponentsInChildren<SpriteRenderer>();
		foreach (SpriteRenderer renderer in _renderers)
		{
			renderer.material.shader = grayShader;
			renderer.material.SetTexture ("_MainTex", renderer.sprite.texture);
			renderer.material.SetTexture ("_RampTex", rampTexture);
		}
	}
	
	// Update is called once per frame
	[ExecuteInEditMode]
	public void  Update ()
	{
		foreach (SpriteRenderer renderer in _renderers)
		{
			// Sending the value every frame lets changes to rampOffset take effect while running.
			renderer.material.SetFloat ("_RampOffset", rampOffset);
		}
	}
}
