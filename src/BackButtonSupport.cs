/*
 * Maps the Escape key, which Unity also raises for the Android back button, to clicking a chosen
 * Button or, if that is unavailable, quitting the app. Each frame Update first yields to any
 * listed overriding instance that is active and enabled. An instance flagged
 * overrideAllBackButtons disables every other instance while it is enabled and re-enables them
 * when it is disabled. Before quitting, the notification adapter and any analytics uploader found
 * in the scene run their BeforeQuit steps.
 */
using JalvoVio;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

public class BackButtonSupport : MonoBehaviour
{
	[SerializeField]
	private Button button;

	[Tooltip("If any of this scripts is enabled, this one is off")]
	[SerializeField]
	private BackButtonSupport[] overridingBackButtons;

	[Tooltip("If any of this scripts is enabled, they will be disabled for as long as this one is enabled. Do not have more than one BackButtonSupport with overrideAllBackButtons get enabled at the same time, because they will disable one another")]
	[SerializeField]
	private bool overrideAllBackButtons;

	[SerializeField]
	private bool canExitGame;

	protected virtual void OnEnable()
	{
		if (overrideAllBackButtons)
		{
			BackButtonSupport[] backButtons = Resources.FindObjectsOfTypeAll(typeof (BackButtonSupport)) as BackButtonSupport[];
			foreach (BackButtonSupport backButtonSupport in backButtons)
			{
				// Skips itself so this instance keeps running; FindObjectsOfTypeAll also returns
				// inactive objects.
				if (backButtonSupport.GetInstanceID() != GetInstanceID())
				{
					backButtonSupport.enabled = false;
				}
			}
		}
	}

	protected virtual void OnDisable()
	{
		if (overrideAllBackButtons)
		{
			BackButtonSupport[] backButtons = Resources.FindObjectsOfTypeAll(typeof (BackButtonSupport)) as BackButtonSupport[];
			foreach (BackButtonSupport backButtonSupport in backButtons)
			{
				// Re-enables every other instance, including ones that were already disabled
				// before this one was enabled.
				if (backButtonSupport.GetInstanceID() != GetInstanceID())
				{
					backButtonSupport.enabled = true;
				}
			}
		}
	}

	protected virtual void Update()
	{
		foreach (BackButtonSupport backButtonSupport in overridingBackButtons)
		{
			if (backButtonSupport && backButtonSupport.isActiveAndEnabled)
			{
				return;
			}
		}
        if (Input.GetKeyDown(KeyCode.Escape))
		{
            // The click fires only when the button is active, enabled and interactable; otherwise
            // Escape may quit the game.
            if (button != null && button.isActiveAndEnabled && button.IsInteractable())
			{
				Debug.Log("BackButtonClick. Scene: " + gameObject.scene.name + "  Object: " + gameObject.name);
				button.onClick.Invoke();
			}
			else if (canExitGame)
			{
				Debug.Log("BackButtonExitGame. Scene: " + gameObject.scene.name + "  Object: " + gameObject.name);
				LocalNotificationAdapter.Instance.BeforeQuit();
				SelbeDor.MicroAnalytics.EventUploader eventUploader = Object.FindObjectOfType<SelbeDor.MicroAnalytics.EventUploader>();
				if (eventUploader != null)
					eventUploader.BeforeQuit();
				Application.Quit();
			}
		}
	}
}
