/*
 * An exception whose message is always the fixed constant declared below.
 */
using System;

namespace Assets.Scripts.Data.Exception
{
    public class ForceUpdateException : System.Exception
    {
        private const string Message = "New version in store!";
        
        public ForceUpdateException() : base(Message)
        {
        }
    }
}
