/*
 * Wrapper for the list of every chest definition returned.
 */
using System;
using System.Collections.Generic;

namespace Data.Model.Responses
{
    [Serializable]
    public class AllChestDefinitionResponse
    {
        public List<ChestDefinitionResponse> chestDefinitionResponses;
    }
}
