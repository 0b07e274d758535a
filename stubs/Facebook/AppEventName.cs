// Stand-in for the Facebook SDK (not available here): names of standard app events.
namespace Facebook.Unity
{
    public static class AppEventName
    {
        public const string AchievementUnlocked = "achievement_unlocked";
    }
}
