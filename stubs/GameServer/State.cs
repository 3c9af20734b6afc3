// The game server stand-in's state in memory: players, their units and chest boards, matches, and refusals.
using System;
using System.Collections.Generic;
using System.Threading;

namespace GameServer
{
    /// <summary>
    /// Refuses a request with an HTTP status and a reason.
    /// </summary>
    internal class ApiException : Exception
    {
        public readonly int Status;

        public ApiException(int status, string message) : base(message)
        {
            Status = status;
        }
    }

    /// <summary>
    /// A user and the player behind it: credentials, session, profile, progress, units, deck and
    /// both chest boards.
    /// </summary>
    internal class Player
    {
        public string UserId;
        public string Token;
        public string SocialId;
        public string SessionId;
        public DateTime SessionStart;
        public string Username;
        public int Age;
        public string Gender;
        public int Rating;
        public int Coins;
        public int Level = 1;
        public int Xp;
        public int Wins;
        public int Losses;
        public int Draws;
        public int Crowns;
        public readonly List<OwnedUnit> Units = new List<OwnedUnit>();

        /// <summary>
        /// Unit codes by deck position.
        /// </summary>
        public readonly List<string> Deck = new List<string>();
        public readonly List<Slot> TutorialBoard = new List<Slot>();
        public readonly List<Slot> CrownBoard = new List<Slot>();

        /// <summary>
        /// Until this time a new crown chest stays locked.
        /// </summary>
        public DateTime CrownCoolDownEnd;
    }

    /// <summary>
    /// A unit of a player's collection with its level and spare copies.
    /// </summary>
    internal class OwnedUnit
    {
        public string Code;
        public int Level = 1;
        public int Copies;
    }

    /// <summary>
    /// A chest on a board; it can be opened once OpenAt has passed.
    /// </summary>
    internal class Slot
    {
        public int Ordinal;
        public string ChestType;
        public DateTime OpenAt;
    }

    /// <summary>
    /// A match handed out by matchmaking; a bot match keeps the result its player reported.
    /// </summary>
    internal class Match
    {
        public string Id;
        public string[] UserIds;
        public bool Bot;
        public int BotRating;
        public string Result;
        public int RatingDifference;
    }

    /// <summary>
    /// A matchmaking request waiting for a second player; Answer is set when one pairs with it.
    /// </summary>
    internal class Ticket
    {
        public Player Player;
        public string Answer;
        public readonly ManualResetEventSlim Paired = new ManualResetEventSlim();
    }
}
