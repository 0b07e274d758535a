/*
 * A separate component with the same behaviour as ButtonClickSound: Awake adds a click listener
 * that calls SoundManager.PlayButtonClick through the overridable ClickSound.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ButtonClickSound_BackButtonInGameplay : MonoBehaviour
{

    private Button btn;

    private void Awake()
    {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(() => ClickSound());
    }

    protected virtual void ClickSound()
    {
        Singleton<SoundManager>.Instance.PlayButtonClick();
    }
}
