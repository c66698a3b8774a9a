using UnityEngine;

public class PButton : MonoBehaviour {

	public GameObject game;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnMouseDown() {
		GameObject go = Instantiate (game);
		go.name = "Game";
		Destroy (gameObject);
	}
}
