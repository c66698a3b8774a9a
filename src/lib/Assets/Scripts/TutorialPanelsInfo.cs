/*
 * Plain data holder pairing a level number with four direction transforms.
 */
using UnityEngine;

public class TutorialPanelsInfo {
	public int level;
	public Transform up;
	public Transform down;
	public Transform left;
	public Transform right;
}
