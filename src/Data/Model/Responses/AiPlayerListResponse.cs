/*
 * List of scripted AI players returned by the server.
 */
using System;
using System.Collections.Generic;

namespace Data.Model.Responses
{
    [Serializable]
    public class AiPlayerListResponse
    {
        public List<ScriptedAiPlayerResponse> scriptedAiPlayers;
    }
}
