/*
 * Scripted AI player: a code, health, and an ordered list of timed events.
 */
using System;
using System.Collections.Generic;

namespace Data.Model.Responses
{
    [Serializable]
    public class ScriptedAiPlayerResponse
    {
        public string code;
        public int health;
        public List<ScriptedAiEventResponse> events;
    }
}
