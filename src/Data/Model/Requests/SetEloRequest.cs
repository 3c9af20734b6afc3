/*
 * Request body carrying a single integer Elo rating to set.
 */
using System;

namespace Data.Model.Requests
{
    [Serializable]
    public class SetEloRequest
    {
        public int elo;
    }
}
