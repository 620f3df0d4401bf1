using UnityEngine;

/// <summary>
/// huy ngay bản thân đi khi inactive
/// </summary>
public class destroy_when_inactive : MonoBehaviour
{

	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	void OnDisable()
	{
		// Deactivating the object destroys it, so it can never be reused after being hidden.
		Destroy(gameObject);
	}
}
