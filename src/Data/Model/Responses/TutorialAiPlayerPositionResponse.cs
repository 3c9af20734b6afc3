/*
 * Tutorial AI entry pairing a position with an AI player code.
 */
using System;

namespace Data.Model.Responses
{
    [Serializable]
    public class TutorialAiPlayerPositionResponse
    {
        public int position;
        public string playerCode;
    }
}
