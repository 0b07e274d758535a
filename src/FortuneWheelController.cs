/*
 * Runs the fortune wheel: it picks a winning piece, sets the bonus multiplier from it, and
 * animates the board to land on that piece. While the FirstFortuneWheelSpin flag is set, a spin is
 * free and lands on a multiplier-4 piece. Later spins need a fully watched rewarded video and draw
 * multiplier 2, 3 or 4 by weight. The result is written to the settings before the animation
 * starts; when the coroutine ends it saves the angle and asks the popup manager to show the
 * result. Refresh runs every frame to keep the bonus label and spin button text current.
 */
using System;
using System.Collections;
using JalvoVio;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class FortuneWheelController : MonoBehaviour
{
    [SerializeField] private GameObject board;
    [SerializeField] private GameObject inputBlocker;
    [SerializeField] private TextMeshProUGUI bonusText;
    [SerializeField] private TextMeshProUGUI spinButtonText;
    [SerializeField] private AnimationCurve animationCurve;
    /// <summary>
    /// Random offset from a slice's centre, as a fraction of the slice width; at most 0.45 keeps
    /// the landing point inside the slice.
    /// </summary>
    [SerializeField] [Range(0.05f, 0.45f)] private float centerDeviation = 0.2f;
    [SerializeField] private int rotationTime = 5;
    [SerializeField] private int rotationsPerSecond = 10;
    [SerializeField] private System.Collections.Generic.List<FortuneWheelPiece> fortuneWheelPieces;

    private bool spinning;
    /// <summary>
    /// Slice width in degrees, 360 divided by the piece count, e.g. 45 for eight pieces.
    /// </summary>
    private float anglePerItem;
    /// <summary>
    /// Bonus shown in the label; Refresh resets it to NONE whenever the wheel is idle and no bonus
    /// is active.
    /// </summary>
    private FortuneWheelBonus newFortuneWheelBonus;

    public void OnSpinButtonClicked()
    {
        // Once the free spin is used, spinning needs a ready rewarded video; with none ready the
        // click does nothing.
        if (!DeviceData.FirstFortuneWheelSpin)
        {
            if (Singleton<AdAdapter>.Instance.IsRewardedVideoReady())
            {
                Singleton<AdAdapter>.Instance.ShowRewardedVideo(OnVideoWatched);
            }
        }
        else
        {
            CAHelper.TryReportOneTimeEvent(SelbeDor.Onboarding.Milestones.FortuneWheelFirstSpin.LogEvent,
                "FortuneWheelFirstSpin");
            SelbeDor.Offers.FortuneWheelFree.Collected.LogEvent();
            SpinTheWheel();
            // Cleared only after SpinTheWheel, which reads the flag to force a multiplier-4 piece.
            DeviceData.FirstFortuneWheelSpin = false;
        }
    }

    private void Start()
    {
        // Subscribed to a static event, so OnDestroy must remove it to stop calls into a destroyed
        // wheel.
        OnFortuneWheelRewardClaimedAction += OnFortuneWheelRewardClaimed;
        // Restores the rotation saved after the last spin.
        board.transform.eulerAngles = new Vector3(0, 0, (float)DeviceData.LastFortuneWheelAngle);
        spinning = false;
        anglePerItem = 360f / fortuneWheelPieces.Count;
        newFortuneWheelBonus = DBs.CommonSettings.CurrentFortuneWheelBonusMultiplier;
        Refresh();
    }

    private void OnDestroy()
    {
        OnFortuneWheelRewardClaimedAction -= OnFortuneWheelRewardClaimed;
    }

    private void Update()
    {
        Refresh();
    }

    private void OnFortuneWheelRewardClaimed()
    {
        newFortuneWheelBonus = DBs.CommonSettings.CurrentFortuneWheelBonusMultiplier;
        Refresh();
    }

    private void Refresh()
    {
        bonusText.text = string.Format("ACTIVE BONUS: {0}", newFortuneWheelBonus);
        if (!spinning)
        {
            // With no active bonus the button shows plain "SPIN" while the free spin is unused and
            // the video-icon text otherwise; an active bonus always shows the video-icon text.
            if (!IdleCoreManager.UIReader.IsFortuneWheelBonusAvtive())
            {
                if (!DeviceData.FirstFortuneWheelSpin)
                {
                    if (spinButtonText.color == Color.white)
                    {
                        spinButtonText.text = "SPIN <sprite name=\"video_icon_white\">";
                    }
                    else
                    {
                        spinButtonText.text = "SPIN <sprite name=\"video_icon_black\">";
                    }
                }
                else
                {
                    spinButtonText.text = "SPIN";
                }

                newFortuneWheelBonus = FortuneWheelBonus.NONE;
            }

            else
            {
                if (spinButtonText.color == Color.white)
                {
                    spinButtonText.text = "SPIN <sprite name=\"video_icon_white\">";
                }
                else
                {
                    spinButtonText.text = "SPIN <sprite name=\"video_icon_black\">";
                }
            }
        }
        
    }

    private void SpinTheWheel()
    {
        inputBlocker.SetActive(true);
        // Resets to 0 so the coroutine starts from 0 and the finish angle alone decides the
        // landing slice.
        board.transform.eulerAngles = new Vector3(0, 0, 0);

        int bonusIndex;
        if (!DeviceData.FirstFortuneWheelSpin)
        {
            bonusIndex = FakeRandomElem();
        }
        else
        {
            var matchingPieces =
                fortuneWheelPieces.FindAll(x => x.Multiplier == 4);
            var randomElement = RandomExtensions.RandomElement(matchingPieces);
            bonusIndex = fortuneWheelPieces.IndexOf(randomElement);
        }

        float deviation = Random.Range(-centerDeviation, centerDeviation);

        // Stored as the piece multiplier minus one, e.g. a multiplier-4 piece stores enum value 3;
        // the coroutine adds the 1 back.
        DBs.CommonSettings.CurrentFortuneWheelBonusMultiplier =
            (FortuneWheelBonus) (fortuneWheelPieces[bonusIndex].Multiplier - 1);
        // Full turns plus slice offset: with eight 45° slices, 10 rotations per second, 5 seconds,
        // index 2 and no deviation, -(18000 + 45 + 1) + 90 + 22.5 = -17933.5°.
        float angle = -(360 * rotationsPerSecond * rotationTime + anglePerItem + 1) +
                      bonusIndex * anglePerItem + anglePerItem / 2 +
                      anglePerItem * deviation;
        StartCoroutine(SpinTheWheel(rotationTime, angle));
    }

    private int FakeRandomElem()
    {
        // Multipliers 2, 3 and 4 are weighted 0.45, 0.35 and 0.2; a piece with the drawn
        // multiplier is then picked at random and its index returned.
        var randomizerElements = new System.Collections.Generic.List<ObjectWithProbability<int>>
        {
                new ObjectWithProbability<int>(2, 0.45f),
                new ObjectWithProbability<int>(3, 0.35f),
                new ObjectWithProbability<int>(4, 0.2f)
        };

        int winningMultiplier = RandomExtensions.RandomWithProbability(randomizerElements);

        var matchingPieces =
            fortuneWheelPieces.FindAll(x => x.Multiplier == winningMultiplier);

        var randomElement = RandomExtensions.RandomElement(matchingPieces);
        return fortuneWheelPieces.IndexOf(randomElement);
    }

    public static Action OnFortuneWheelRewardClaimedAction = () => { };

    private void OnVideoWatched(bool wasFullyWatched)
    {
        if (wasFullyWatched)
        {
            SelbeDor.Offers.FortuneWheel.Collected.LogEvent();
            SpinTheWheel();
        }
        else
        {
            // An unfinished video spins nothing; the popup manager is called with false and a zero
            // multiplier.
            SelbeDor.Offers.Comeback.Skipped.LogEvent();
            Singleton<PopUPManager>.Instance.TryDisplayFortuneWheelPopUp(false, 0);
        }
    }

    private IEnumerator SpinTheWheel(float time, float finishAngle)
    {
        // While this is true, Refresh leaves the spin button text untouched.
        spinning = true;

        var timer = 0.0f;
        float startAngle = board.transform.eulerAngles.z;
        while (timer < time)
        {
            timer += Time.deltaTime;

            // The animation curve maps the elapsed fraction of the time to a fraction of the
            // finish angle.
            float angle = finishAngle * animationCurve.Evaluate(timer / time);
            board.transform.eulerAngles = new Vector3(0, 0, angle + startAngle);
            yield return null;
        }

        spinning = false;
        inputBlocker.SetActive(false);

        // Saved so Start can restore the board's rotation next time.
        DeviceData.LastFortuneWheelAngle = board.transform.eulerAngles.z;
        // Reports the piece multiplier, the enum value plus one, e.g. 4.
        Singleton<PopUPManager>.Instance.TryDisplayFortuneWheelPopUp(true,
            (int) DBs.CommonSettings.CurrentFortuneWheelBonusMultiplier + 1);
        Refresh();
    }
}
