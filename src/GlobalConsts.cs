/*
 * Shared enums for ad types, banner placement and consent state, plus the leaderboard id constant.
 */
using UnityEngine;
using GooglePlayGames;

public enum SupportedAdTypes
{
    Banner,
    Interstitial,
    Rewarded
}

public enum BannerPosition
{
    TOP,
    BOTTOM
}

public enum GDPRConsent
{
    Unset,
    Accept,
    Deny
}

public static class GPGSIds {
    public const string leaderboard_highscore = "YOUR_LEADERBOARD_ID"; // Leaderboard ID
}
