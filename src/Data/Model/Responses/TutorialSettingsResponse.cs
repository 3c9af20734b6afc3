/*
 * Tutorial settings: a crown limit and the positioned AI players.
 */
using System;
using System.Collections.Generic;

namespace Data.Model.Responses
{
    [Serializable]
    public class TutorialSettingsResponse
    {
        public int limitCrowns;
        public List<TutorialAiPlayerPositionResponse> aiPlayers;
    }
}
