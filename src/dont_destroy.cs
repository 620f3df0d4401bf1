using UnityEngine;

/// <summary>
/// Keeps its GameObject alive across scene loads from the first frame on.
/// </summary>
public class dont_destroy : MonoBehaviour {

	// Use this for initialization
	void Start () {
        DontDestroyOnLoad(this.gameObject);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
