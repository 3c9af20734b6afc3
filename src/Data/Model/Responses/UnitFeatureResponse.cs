/*
 * Unit feature given as a name and value string pair.
 */
using System;
namespace Data.Model.Responses
{
    [Serializable]
    public class UnitFeatureResponse
    {
        public string name;
        public string value;
    }
}
