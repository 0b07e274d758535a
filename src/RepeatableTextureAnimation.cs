/*
 * Scrolls an Image's texture by writing a direction-scaled speed into its material. Awake makes
 * the speed non-negative, builds a vector from the chosen direction, and stores its components in
 * "_SpeedX" and "_SpeedY" on a per-object material copy. Nothing runs per frame in this class; the
 * values are set once.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class RepeatableTextureAnimation : MonoBehaviour
{
    [SerializeField] private Image targetTexture;
    [SerializeField] private RepeatableTextureAnimationDirection animationDirection;
    [SerializeField] private float animationSpeed = 1;

    void Awake()
    {
        // The sign is stripped so that direction alone sets each axis's sign. For example, speed
        // -2 with Left gives the vector (-2, 0).
        if (animationSpeed < 0)
        {
            animationSpeed = Mathf.Abs(animationSpeed);
        }

        SetMovingTextureDirection();
    }

    void SetMovingTextureDirection()
    {
        // Direction values not listed below leave the vector at zero, so there is no movement.
        Vector2 speed = Vector2.zero;

        switch (animationDirection)
        {
            case RepeatableTextureAnimationDirection.Right:
                speed = new Vector2(animationSpeed, 0);
                break;
            case RepeatableTextureAnimationDirection.Left:
                speed = new Vector2(-animationSpeed, 0);
                break;
            case RepeatableTextureAnimationDirection.Up:
                speed = new Vector2(0, animationSpeed);
                break;
            case RepeatableTextureAnimationDirection.Down:
                speed = new Vector2(0, -animationSpeed);
                break;
            case RepeatableTextureAnimationDirection.RightUp:
                // Diagonals use the full speed on both axes, so their combined rate is about 1.41
                // times that of a straight direction.
                speed = new Vector2(animationSpeed, animationSpeed);
                break;
            case RepeatableTextureAnimationDirection.RightDown:
                speed = new Vector2(animationSpeed, -animationSpeed);
                break;
            case RepeatableTextureAnimationDirection.LeftUp:
                speed = new Vector2(-animationSpeed, animationSpeed);
                break;
            case RepeatableTextureAnimationDirection.LeftDown:
                speed = new Vector2(-animationSpeed, -animationSpeed);
                break;
        }

        // Copying the material keeps other Images that share it from scrolling at this speed.
        targetTexture.material = new Material(targetTexture.material);
        targetTexture.material.SetFloat("_SpeedX", speed.x);
        targetTexture.material.SetFloat("_SpeedY", speed.y);
    }
}
