/*
 * Turns on the plane animator's planeAnimation flag as soon as the object wakes.
 */
using UnityEngine;

public class World1PlaneController : MonoBehaviour
{
    [SerializeField] Animator planeAnimator;

    void Awake()
    {
        planeAnimator.SetBool("planeAnimation", true);
    }
}
