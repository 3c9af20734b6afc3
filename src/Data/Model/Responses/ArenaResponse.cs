/*
 * Arena entry: its order, its code, the Elo needed, and unit codes unlocked there.
 */
using System;
using System.Collections.Generic;

namespace Data.Model.Responses
{
    [Serializable]
    public class ArenaResponse
    {
        public int ordinal;
        public string code;
        public int eloRequired;
        public List<string> unitCodesUnlocked;

        public ArenaResponse()
        {
        }
    }
}
