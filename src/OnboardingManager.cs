/*
 * Declares OnboardingManager as a singleton that has no members of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnboardingManager : Singleton<OnboardingManager> 
{
}
