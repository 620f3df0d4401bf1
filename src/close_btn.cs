using UnityEngine;

public class close_btn : MonoBehaviour {
	// Use this for initialization
	void Start () {
		gameObject.GetComponent<UnityEngine.UI.Button> ().onClick.RemoveAllListeners ();
		gameObject.GetComponent<UnityEngine.UI.Button> ().onClick.AddListener (() => {
			
			// Destroys the button's parent, so the button must sit directly under the popup it
			// closes.
			Destroy(gameObject.transform.parent.gameObject);
		});
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
