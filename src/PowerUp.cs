/*
 * Abstract base for power-ups. Each subclass puts its effect in PerformPowerUp.
 */
using UnityEngine;

public abstract class PowerUp
{
    public abstract void PerformPowerUp();
}
