using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// hủy bản thân đi sau seconds_wait giây.
/// </summary>
public class destroy_after_seconds : MonoBehaviour
{
	public float seconds_wait = 1; // 1s

	// Use this for initialization
	void Start ()
	{
		StartCoroutine(destroy_after_time());
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	IEnumerator destroy_after_time()
	{
		// The wait is in scaled time, so a lower Time.timeScale lengthens it and a zero timeScale
		// never ends it.
		yield return new WaitForSeconds(seconds_wait);

		Destroy(gameObject);
	}
}
