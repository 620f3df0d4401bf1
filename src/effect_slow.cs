using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// làm chậm trong khoảng thời gian nào đó - sách hướng đối tượng # 4
/// </summary>
public class effect_slow : MonoBehaviour
{
	public float time_slow = 1f;
	public float slow_percent; // % tốc độ thực tế

	// Use this for initialization
	void Start()
	{

		// Changes the global timescale, affecting everything in the scene.
		Time.timeScale = slow_percent;

		StartCoroutine(stop());
	}

	// Update is called once per frame
	void Update()
	{

	}

	IEnumerator stop()
	{
		// The wait is in scaled time, so at half speed it lasts about twice as long in real time.
		yield return new WaitForSeconds(time_slow);
		Destroy(gameObject.GetComponent<effect_slow>());

		Time.timeScale = 1; // 1 = normal
	}
}
