/*
 * Exception that carries a separate UserFriendlyMessage for display; the base Message keeps its
 * default text.
 */
using System;

namespace EigenbelegToolAlpha
{
    public class BusinessException : Exception
    {
        public string UserFriendlyMessage { get; private set; }

        public BusinessException(string userFriendlyMessage)
        {
            UserFriendlyMessage = userFriendlyMessage;
        }
    }
}
