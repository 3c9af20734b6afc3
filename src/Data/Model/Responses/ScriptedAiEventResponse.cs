/*
 * Scripted AI spawn event: a time string, a lane, and the unit code and level.
 */
using System;

namespace Data.Model.Responses
{
    [Serializable]
    public class ScriptedAiEventResponse
    {
        public string time;
        public int lane;
        public string unitCode;
        public int unitLevel;
    }
}
