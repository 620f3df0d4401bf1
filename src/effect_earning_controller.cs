using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// lớp cao cấp hệ thống effect của effect_earning
/// </summary>
public class effect_earning_controller : MonoBehaviour
{
	public GameObject effect_earning_container;

	public static effect_earning_controller Instance { get; private set; }

	void Awake()
	{
		Instance = this;
		if (effect_earning_container == null)
		{
			effect_earning_container = resources_controller_v1.load_prefab_CLONE("effect/effect_earning_container", transform); // container chứa effect gold at Home GUI.	
		}
	}

	private void update_container_statistics()
	{ // tracking only...
		// Shows the child count in the container name.
		effect_earning_container.name = string.Format("effect_container({0})", effect_earning_container.transform.childCount);
	}

	void Start()
	{
	}

	private void Update()
	{
	}

	public void refresh_position()
	{
		if (effect_earning_container != null)
		{
			Transform tf = effect_earning_container.transform;
			// Moves the container to the last sibling so effects draw above other GUI.
			tf.SetSiblingIndex(tf.parent.childCount - 1); // set last index
		}
	}

	/// <summary>
	/// lấy hết (reuse + inited) hiệu ứng hiện có của level_up_GUI hoặc là khởi tạo mới và lấy hết
	/// </summary>
	public List<GameObject> get_list_new_or_reuse_effect_earning(effect_earning.TYPE type, int amount, string path_prefab)
	{
		List<GameObject> list_result = new List<GameObject>();

		int count = 0;
		for (int i = 0; i < effect_earning_container.transform.childCount; i++)
		{
			effect_earning ae = effect_earning_container.transform.GetChild(i).GetComponent<effect_earning>();
			if (ae != null)
			{
				// Only hidden objects of the same type are reused, so a coin in flight is never
				// taken.
				if (!ae.isActiveAndEnabled && ae.type == type) // trùng type thì xài lại.
				{
					ae.count_use++;
					ae.name = ae.ToString();

					list_result.Add(ae.gameObject);
					count++;
				}
				if (count >= amount)
				{
					break;
				}
			}
		}

		// Missing objects are cloned from a reused one when available, otherwise from the prefab.
		if (count < amount)
		{
			int new_init_amount = amount - count;
			GameObject new_or_prefab;
			if (list_result.Count > 0)
			{
				new_or_prefab = Instantiate(list_result[0], effect_earning_container.transform);
			}
			else
			{
				new_or_prefab = resources_controller_v1.load_prefab_CLONE(path_prefab, effect_earning_container.transform, true);
			}
			effect_earning ae = new_or_prefab.GetComponent<effect_earning>();
			ae.type = type;
			ae.count_use = 1;
			ae.name = ae.ToString();

			// init source
			list_result.Add(new_or_prefab);

			// Minus one because the first new object is already added above.
			for (int i = 0; i < new_init_amount - 1; i++)
			{
				GameObject new_game_object = Instantiate(new_or_prefab, effect_earning_container.transform);
				effect_earning ae_n = new_game_object.GetComponent<effect_earning>();
				ae_n.name = ae_n.ToString();

				list_result.Add(new_game_object);
			}
		}

		update_container_statistics();
		return list_result;
	}

	public GameObject get_effect_text()
	{
		for (int i = 0; i < effect_earning_container.transform.childCount; i++)
		{
			effect_coins_text e = effect_earning_container.transform.GetChild(i).GetComponent<effect_coins_text>();
			if (e != null && !e.isActiveAndEnabled) // reuse...
			{
				e.count_use++;
				e.name = e.ToString();
				return e.gameObject;
			}
		}

		// No inited... init new if not found...
		GameObject obj = resources_controller_v1.load_prefab_CLONE("effect/coins/effect_coins_text", effect_earning_container.transform, true);
		effect_coins_text ect = obj.GetComponent<effect_coins_text>();
		ect.count_use = 1;
		ect.name = ect.ToString();
		return obj;
	}

	/// <summary>
	/// Chạy lệnh này đầu tiên để dọn dẹp cho hiệu ứng effect_earning
	/// </summary>
	public static void init_or_refresh()
	{ // active the game object
		// Ensures the controller exists on the GUI root before any spawn uses Instance.
		if (helper.GUI.GetComponent<effect_earning_controller>() == null)
		{
			helper.GUI.AddComponent<effect_earning_controller>();
		}
		helper.GUI.GetComponent<effect_earning_controller>().refresh_position();
	}
}
