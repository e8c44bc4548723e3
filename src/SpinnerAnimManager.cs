/*
 * At Start, sets the playback speed of every state in the assigned Animation to spinerAnimSpeed,
 * which is 0.5.
 */
using UnityEngine;

public class SpinnerAnimManager : MonoBehaviour {

    [SerializeField]
    private Animation spinningAnim;
    private float spinerAnimSpeed = .5f;

    void Start()
    {
        foreach (AnimationState state in spinningAnim)
        {
            state.speed = spinerAnimSpeed;
        } 
    }
}
