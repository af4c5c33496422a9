using System;

namespace Common.Services.Exceptions
{
    /// <summary>
    /// Raised by UserManager.AuthenticateUser when a login is refused; the message says why.
    /// </summary>
    public class LoginException : Exception
    {
        public LoginException(string message) : base(message)
        {
        }
    }
}
