using Assets.Scripts.Domain.Model;

namespace Domain.Model
{
    /// <summary>
    /// The player's rating, progress, profile (coins and match counts) and crowns.
    /// </summary>
    public interface IPlayer
    {
        int EloRating { get; }

        PlayerProgress PlayerProgress { get; set; }

        PlayerProfile PlayerProfile { get; }

        PlayerCrown PlayerCrown { get; }
    }
}
