/*
 * Carries a player's coin total before and after a reward, the same pair that
 * UIManager.ShowAddCoinInTopBar takes to animate the top bar.
 */
using Domain.Model;

namespace Ui.Models
{
    public class CoinRewardDataModel
    {

        public CoinRewardDataModel( int oldPlayerCoin , int newPlayerCoin)
        {
            OldPlayerCoin = oldPlayerCoin;
            NewPlayerCoin = newPlayerCoin;
        }

        public int OldPlayerCoin { get; private set; }

        public int NewPlayerCoin { get; private set; }


    }
}
