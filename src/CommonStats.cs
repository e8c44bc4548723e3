/*
 * Stores health and maximum health. Writes are clamped so health stays between 0 and the maximum,
 * and the maximum stays between 1 and 100000000.
 */
using UnityEngine;

public class CommonStats : MonoBehaviour
{
    public float Health
    {
        get
        {
            return Mathf.Clamp(health, 0.0f, health);
        }
        set
        {
            health = Mathf.Clamp(value, 0.0f, maxHealth);
        }
    }

    public float MaxHealth
    {
        get
        {
            return maxHealth;
        }
        set
        {
            maxHealth = Mathf.Clamp(value, 1.0f, 100000000);
        }
    }

    /// <summary>
    /// Returns a ratio, not a percent: health 50 with a maximum of 100 gives 0.5.
    /// </summary>
    public float HealthPercentage()
    {
        return Mathf.Clamp(health / maxHealth, 0, 100);
    }


	//---------serialized---------

    [SerializeField]
    private float health = 100;  //min 0

    [SerializeField]
    private float maxHealth = 100;  //min 1
}
