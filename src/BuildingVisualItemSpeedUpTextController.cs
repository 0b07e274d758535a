/*
 * Plays the SpeedUp animator state on request and hides its CanvasGroup whenever the object is
 * disabled.
 */
using UnityEngine;

public class BuildingVisualItemSpeedUpTextController : MonoBehaviour
{
	[SerializeField] private Animator animator;
	
	private const string SPEED_UP_STATE_NAME = "SpeedUp";

	public void PlaySpeedUpAnimation()
	{
		animator.Play(SPEED_UP_STATE_NAME);
	}
	
	private void OnDisable()
	{
		GetComponent<CanvasGroup>().alpha = 0f;
	}
}
