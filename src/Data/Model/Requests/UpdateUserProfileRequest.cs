/*
 * Profile update body with username, age and gender fields.
 */
using System;

namespace Data.Model.Requests
{
    [Serializable]
    public class UpdateUserProfileRequest
    {
        public string username;
        public int age;
        public string gender;
    }
}
