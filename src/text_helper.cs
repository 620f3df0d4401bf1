/*
 * Styles a UI Text once in Awake. It sets the text colour to a fixed hex colour or the custom one,
 * then adds an Outline and a Shadow in a fixed dark hex colour or the custom outline colour. The
 * AUTO SET fields are overwritten in Awake, so values set for them in the inspector do not last.
 */
using UnityEngine;
using UnityEngine.UI;

public class text_helper : MonoBehaviour
{
    [Header("CUSTOM")]
    public bool is_custom = false;
    public Color color_text_custom;
    public bool is_custome_outline_shadow = false;
    public Color color_custom_outline_shadow = Color.black;
    public bool is_half_effect = false;
    [Header("AUTO SET")]
    public Color color_text;
    [Header("AUTO SET")]
    public Color color_outline;
    [Header("AUTO SET")]
    public Color color_shadow;

    // Use this for initialization
    void Awake()
    {
        color_text = helper.color_from_hex("#F2F3EE");

        gameObject.GetComponent<Text>().color = is_custom ? color_text_custom : color_text;

        color_outline = helper.color_from_hex("#242522");
        if (is_custome_outline_shadow)
        {
            color_outline = color_custom_outline_shadow;
        }

        // Adds new components on each Awake rather than reusing existing ones.
        Outline outline = gameObject.AddComponent<Outline>();
        outline.effectColor = color_outline;
        outline.effectDistance = new Vector2(1, 1);

        if (is_half_effect)
        {
            outline.effectDistance *= 0.6f;
        }

        color_shadow = color_outline;
        Shadow shadow = gameObject.AddComponent<Shadow>();
        shadow.effectColor = color_shadow;
        // The outline offset is (1, 1) and the shadow offset (1, -4). Half effect scales them to
        // (0.6, 0.6) and (0.6, -2.4).
        shadow.effectDistance = new Vector2(1, -4);

        if (is_half_effect)
        {
            shadow.effectDistance *= 0.6f;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
