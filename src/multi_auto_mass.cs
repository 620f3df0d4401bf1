using UnityEngine;

public class multi_auto_mass : MonoBehaviour
{
    public float rate = 2;

    // Use this for initialization
    void Start()
    {
        Rigidbody2D r2d = GetComponent<Rigidbody2D>();
        // Auto mass must be off before scaling, or the body would keep recomputing mass from its
        // colliders.
        r2d.useAutoMass = false;
        // Multiplies whatever mass is set on the body; 2 doubles it.
        r2d.mass *= rate;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
