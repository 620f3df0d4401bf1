using UnityEngine;

/// <summary>
/// Three star images of a map item; the first n are lit.
/// </summary>
public class stars_3 : MonoBehaviour
{
    public GameObject[] stars_on;

    public void set_stars(int n)
    {
        for (int i = 0; i < stars_on.Length; i++)
        {
            stars_on[i].SetActive(i < n);
        }
    }
}
