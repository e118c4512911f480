/*
 * Groups string constants for one leaderboard identifier and five achievement identifiers, with no
 * methods or state.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace com
{
    namespace pelsatix
    {
        public static class angryrealcricket
        {
            /// <summary>
            /// As a const, this value is inlined into callers at compile time.
            /// </summary>
            public const string leaderboard_angry_cricket_king = "LEADERBOARD_ID_PLACEHOLDER";

            /// <summary>
            /// Nothing maps numbers to these five constants, so callers pick each one by name.
            /// </summary>
            public const string achievement_a1 = "ACHIEVEMENT_A1_ID_PLACEHOLDER"; 
            public const string achievement_a2 = "ACHIEVEMENT_A2_ID_PLACEHOLDER"; 
            public const string achievement_a3 = "ACHIEVEMENT_A3_ID_PLACEHOLDER"; 
            public const string achievement_a4 = "ACHIEVEMENT_A4_ID_PLACEHOLDER";
            public const string achievement_a5 = "ACHIEVEMENT_A5_ID_PLACEHOLDER";
        }
    }
}
