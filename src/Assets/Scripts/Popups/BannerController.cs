/*
 * Shows a global task string on the child text and tells each child scaler about screen
 * orientation, treating a main-camera aspect above 1 as landscape.
 */
using UnityEngine;

public class BannerController : MonoBehaviour
{
	private HorizontalVerticalScale[] rescalingBannerObjects;

	private bool isLandscape;

	private Camera mainCamera;

	public BannerController()
	{
	}

	private void Awake()
	{
		// Children are collected once, so scalers added later are never updated.
		this.rescalingBannerObjects = base.GetComponentsInChildren<HorizontalVerticalScale>();
		this.mainCamera = Camera.main;
		base.transform.GetComponentInChildren<TextMesh>().text = GlobalVar.task_string;
		this.UpdateOrientation();
	}

	private void Update()
	{
		// Re-notifies scalers only when orientation flips, not every frame.
		if (this.mainCamera.aspect > 1f != this.isLandscape)
		{
			this.UpdateOrientation();
		}
	}

	private void UpdateOrientation()
	{
		this.isLandscape = this.mainCamera.aspect > 1f;
		HorizontalVerticalScale[] array = this.rescalingBannerObjects;
		for (int i = 0; i < array.Length; i++)
		{
			array[i].UpdateOrientation(this.isLandscape);
		}
	}
}
