// Stand-in for the Google Play Games plug-in: a sign-in and leaderboard service kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        readonly Dictionary<string, long> boards = new();

        public bool authenticated { get; private set; }
        public ILocalUser localUser => this;

        // Makes Play Games Social's platform, keeping the one already active.
        public static void Activate() => Social.Active = Social.Active as PlayGamesPlatform ?? new PlayGamesPlatform();

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }

        // Keeps each board's best score; refused before sign-in.
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (authenticated)
            {
                boards[board] = Math.Max(score, boards.GetValueOrDefault(board));
            }
            callback(authenticated);
        }

        public void ShowLeaderboardUI() => Debug.Log("Leaderboards:" + string.Concat(boards.Select(b => " " + b.Key + " " + b.Value)));
    }
}
