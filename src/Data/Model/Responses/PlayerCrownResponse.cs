/*
 * Player crown count as a single integer.
 */
using System;

namespace Data.Model.Responses
{
    [Serializable]
    public class PlayerCrownResponse
    {
        public int quantityCrowns;
    }
}
