// Stand-in for UnityEngine's Social API (the engine and the platform's game services are not here):
// showing the leaderboards prints "[leaderboard] shown".
using System;

namespace UnityEngine
{
    public static class Social
    {
        public static void ShowLeaderboardUI()
        {
            Console.Out.WriteLine("[leaderboard] shown");
        }
    }
}
