/*
 * Lets callers switch the inspector-assigned ControlPointNoise component on or off.
 */
using UnityEngine;

public class StayPuftNoiseController : MonoBehaviour
{
    [SerializeField] ControlPointNoise noise;
    protected ControlPointNoise Noise { get { return noise; } }

    public void EnableNoise(bool isEnabled)
    {
        noise.enabled = isEnabled;
    }
}
