/*
 * Unit card reward pairing a unit code with a quantity.
 */
using System;
namespace Data.Model.Responses
{
    [Serializable]
    public class UnitRewardResponse
    {
        public string unitCode;
        public int quantity;
    }
}
