/*
 * Serializable deck reply type that declares no fields.
 */
using System;

namespace Data.Model.Responses
{
    [Serializable]
    public class DeckResponse
    {
    }
}
