using UnityEngine;

/// <summary>
/// A one-time social reward (rate, like, subscribe, more games): bonus_usd paid as coins at the
/// player's level rate, once; the paid flag is kept in PlayerPrefs under the name.
/// </summary>
public class social_mark_v2
{
    public string name;
    public float bonus_usd;

    public social_mark_v2(string name, string text, float usd)
    {
        this.name = name;
        this.bonus_usd = usd;
    }

    public double bonus_SOFT
    {
        get
        {
            return bonus_usd * money_controller.RATE_usd_SOFT_currency_with_coin_gain();
        }
    }

    public bool is_reward
    {
        get
        {
            return PlayerPrefs.GetInt("social_mark_" + name, 0) == 1;
        }
        set
        {
            PlayerPrefs.SetInt("social_mark_" + name, value ? 1 : 0);
        }
    }
}
