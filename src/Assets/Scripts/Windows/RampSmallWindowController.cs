/*
 * Small map widget that shows the collected ramp key tickets and opens the full RampLockWindow
 * when pressed. Start finds the child button and subscribes to MapUI window-open changes so the
 * button hides while another window is open; OnDestroy removes that subscription. Update polls the
 * saved key count and redraws the tickets only when it changes. A caller can place and scale the
 * widget through initializePositionsInSmallWindow.
 */
using UnityEngine;
using AssemblyCSharp;

public class RampSmallWindowController : MonoBehaviour {
	public Transform rampTicket1;
	public Transform rampTicket2;
	public Transform rampTicket3;

	public GameObject rampLockBigWindow;

	/// <summary>
	/// Defaults to 0, which matches a display with no tickets shown, so no redraw happens until a
	/// key exists.
	/// </summary>
	private int tickets;
	public int currentTickets;

	private GameObject buttonGO;

	private void Start () {
		buttonGO = GetComponentInChildren<UnityEngine.UI.Button>().gameObject;
		if(MapUI.instance != null) MapUI.instance.OnWindowIsOpenedChange += subscribeToWindowOpenChangeInMap;
	}

	private void subscribeToWindowOpenChangeInMap(bool windowIsOpened) {
		// The button is hidden while a map window is open and shown again when none is.
		if(buttonGO != null) buttonGO.SetActive(!windowIsOpened);
	}

	private void OnDestroy() {
		if(MapUI.instance != null) MapUI.instance.OnWindowIsOpenedChange -= subscribeToWindowOpenChangeInMap;
	}

	private void Update() {
		currentTickets = GameStateSaver.current.savedProperties.rampInfo.numberOfKeysFound (GameStateSaver.current.savedProperties);
		if (tickets != currentTickets) {
			tickets = currentTickets;
			initializeTickets (tickets);
		}
	}

	/// <summary>
	/// ticketsXpositions packs the three tickets' x coordinates into its x, y and z; each ticket
	/// keeps its own y and z.
	/// </summary>
	public void initializePositionsInSmallWindow(Vector3 smallWindowPosition, Vector3 smallWindowScale, Vector3 rampTicketScale, Vector3 ticketsXpositions) {
		this.transform.localPosition = smallWindowPosition;
		this.transform.localScale = smallWindowScale;

		rampTicket1.localScale = rampTicket2.localScale = rampTicket3.localScale = rampTicketScale;

		Vector3 oldPosition;
		oldPosition = this.rampTicket1.localPosition;
		this.rampTicket1.localPosition = new Vector3 (ticketsXpositions.x, oldPosition.y, oldPosition.z);
		oldPosition = this.rampTicket2.localPosition;
		this.rampTicket2.localPosition = new Vector3 (ticketsXpositions.y, oldPosition.y, oldPosition.z);
		oldPosition = this.rampTicket3.localPosition;
		this.rampTicket3.localPosition = new Vector3 (ticketsXpositions.z, oldPosition.y, oldPosition.z);
	}

	public void SmallWindowPressed () {
		// A press must first win the button-press guard and then the window-opening guard; if
		// either fails, nothing opens.
		if (!MapUI.instance.AquireButtonPress()) {
			return;
		}

		if (!MapUI.instance.AquireWindowOpening()) {
			return;
		}

		openBigWindow ();
	}

	private void openBigWindow () {
		// The new window sets itself up in its own Awake, so the returned component needs no
		// further calls.
		RampLockWindow window = Instantiate (rampLockBigWindow).GetComponent<RampLockWindow> ();
	}

	/// <summary>
	/// Same ticket rule as the big window: counts 1 to 3 enable that many sprites, and other counts
	/// change nothing.
	/// </summary>
	private void initializeTickets(int ticketsLocal) {
		switch (ticketsLocal) {
		case 1:
			rampTicket1.GetComponent<SpriteRenderer> ().enabled = true;
			break;
		case 2:
			rampTicket1.GetComponent<SpriteRenderer> ().enabled = true;
			rampTicket2.GetComponent<SpriteRenderer> ().enabled = true;
			break;
		case 3:
			rampTicket1.GetComponent<SpriteRenderer> ().enabled = true;
			rampTicket2.GetComponent<SpriteRenderer> ().enabled = true;
			rampTicket3.GetComponent<SpriteRenderer> ().enabled = true;
			break;
		}
	}
}
