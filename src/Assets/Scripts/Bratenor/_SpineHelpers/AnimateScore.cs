using UnityEngine;

[ExecuteInEditMode]
public class AnimateScore : MonoBehaviour {

	public float inTime = 50f;
	public float maxSpeed = 0.05f;
	public float height = 0.06f;	//height above to where to move the score text
		
	float _startTime;				// the time at start
	Color32 _toColor;				// color to move towards
	Vector2 _velocity;				// the velocity with which the 2D object will move
	Vector2 _whereTo;				// where to reach
	Vector2 _from;					// where to move from
	Color32 _txtColor;				// the actual color of the text
	TextMesh _text;					// reference to the text object

	// Update is called once per frame
	void Update () {

		float finalTime = Time.time - _startTime;							// time so far

		transform.position = Vector2.SmoothDamp(transform.position, _whereTo, ref _velocity, inTime, maxSpeed);		// move the score label towards the target

		_text.color = Color32.Lerp (_txtColor, _toColor, finalTime);					// change color from opaque to transparent over time

		if (finalTime > 1.0) {
			StopAnimating();
		}
	}

		// this function moves the score (which is a 3D text mesh object) to the given location and then sets it back
	public void StartAnimating(Vector2 startPos, int score) {

		// Initiailze all the values
		_text = GetComponent<TextMesh>();
		_text.text = score.ToString();
		transform.position = startPos;
		_whereTo = new Vector2 (startPos.x, startPos.y + height);
		_velocity = Vector2.zero;

		// find out the text color and make it fully opaque first
		_txtColor = _text.color;
		_txtColor.a = 255;
		_text.color = _txtColor;

		_startTime = Time.time;
		_toColor = new Color32 (_txtColor.r, _txtColor.g, _txtColor.b, 0);				// the text color, fully transparent


		// enable the renderer and script	
		GetComponent<MeshRenderer>().enabled = true;
		enabled = true;
	}

	// stopt the motion
	void StopAnimating() {

		// set the score color back to normal
		_text.color = new Color32 (_txtColor.r, _txtColor.g, _txtColor.b, 255);

		// hide the renderer and disable the script
		GetComponent<MeshRenderer>().enabled = false;
		enabled = false;
	}
}
