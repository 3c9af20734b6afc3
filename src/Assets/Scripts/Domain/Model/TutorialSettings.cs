/*
 * Holds tutorial settings (a crown count and a list of AI player strings), set once in the
 * constructor.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Domain.Model
{
    public class TutorialSettings
    {
        public TutorialSettings(int quantityCrowns, List<string> aiPlayers)
        {
            QuantityCrowns = quantityCrowns;
            AiPlayers = aiPlayers;
        }
        public int QuantityCrowns { get; private set; }
        public List<string> AiPlayers { get; private set; }
    }
}
