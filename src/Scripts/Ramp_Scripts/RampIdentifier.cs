/*
 * Holds a ramp's public identifier and day count, plus small-window position, scale and ticket
 * layout vectors.
 */
using UnityEngine;

public class RampIdentifier : MonoBehaviour {

	public int identifier;
	public int days;

	[Header("Small window parameters")]
	public Vector3 smallWindowPosition;
	public Vector3 smallWindowScale;
	public Vector3 smallWindowTicketScale;
	public Vector3 smallWindowTicketOrder;
}
