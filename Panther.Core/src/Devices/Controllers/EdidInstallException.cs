using System;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Exception thrown when EDID install is not successful
    /// </summary>
    public class EdidInstallException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the EdidInstallException class
        /// </summary>
        /// <param name="message">indicates that the custom message</param>
        public EdidInstallException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the EdidInstallException class
        /// </summary>
        /// <param name="message">indicates that the custom message</param>
        /// <param name="errorCode">indicates that the error code</param>
        public EdidInstallException(string message, int errorCode) : base(message)
        {
            ErrorCode = errorCode;
        }

        /// <summary>
        /// Gets or sets the error code
        /// </summary>
        public int ErrorCode { get; set; }

        /// <summary>
        /// Overrides the Exception method to create string message
        /// </summary>
        public override string ToString()
        {
            // An ErrorCode of 0 means no code was supplied, so only the message is shown, for
            // example "Bad file (5)" versus "Bad file".
            if (ErrorCode == 0) return Message;
            return $"{Message} ({ErrorCode})";
        }
    }
}
