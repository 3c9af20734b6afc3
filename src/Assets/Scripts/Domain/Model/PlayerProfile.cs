/*
 * Player profile holding coins and win, loss and draw counts. The constructor clamps all four to
 * zero or more, and coins can then be changed by the add and subtract methods.
 */
using System;

namespace Assets.Scripts.Domain.Model
{
    public class PlayerProfile
    {
        public PlayerProfile(int coins, int matchWin, int matchLoss, int matchDraw)
        {
            // SetFieldValid returns max(0, value). For example, matchLoss = -2 is stored as 0.
            MatchWin = SetFieldValid(matchWin);
            MatchLoss = SetFieldValid(matchLoss);
            MatchDraw = SetFieldValid(matchDraw);
            Coins = SetFieldValid(coins);
        }

        public int Coins { get; private set; }
        public int MatchWin { get; private set; }
        public int MatchLoss { get; private set; }
        public int MatchDraw { get; private set; }

        /// <summary>
        /// AddCoins and SubtractCoins apply the amount as given, without the zero clamp used in the
        /// constructor.
        /// </summary>
        public void AddCoins(int amount)
        {
            Coins += amount;
        }

        public void SubtractCoins(int amount)
        {
            Coins -= amount;
        }

        private int SetFieldValid(int value)
        {
             return Math.Max(0, value);
        }
    }
}
