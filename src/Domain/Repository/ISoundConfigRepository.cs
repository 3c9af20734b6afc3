using System.Collections.ObjectModel;
using Domain.Model;
using Sound;

namespace Domain.Repository
{
    /// <summary>
    /// The sound cues the game plays, by id.
    /// </summary>
    public interface ISoundConfigRepository
    {
        ReadOnlyCollection<SoundConfig> GetAll();

        SoundConfig Get(SoundsId soundId);
    }
}
