/*
 * Request body carrying a single integer coin amount to set.
 */
using System;

namespace Data.Model.Requests
{
    [Serializable]
    public class SetCoinRequest
    {
        public int coins;
    }
}
