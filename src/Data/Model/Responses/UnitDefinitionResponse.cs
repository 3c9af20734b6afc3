/*
 * Unit definition: name, code, unlocking arena, feature list and rarity string.
 */
using System;

namespace Data.Model.Responses
{
    [Serializable]
    public class UnitDefinitionResponse
	{
        public string name;
        public string code;
        public int unlockAtArena;
        public UnitFeatureResponse[] features;
        public string rarity;
    }
}
