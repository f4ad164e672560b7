using System;
using System.Threading;

namespace Panther.Core.Services
{
    /// <summary>
    /// The FTP login was cancelled before it finished; callers that treat cancelling as a
    /// timeout still catch it as an OperationCanceledException.
    /// </summary>
    public class FtpAuthenticationCancelledException : OperationCanceledException
    {
        public FtpAuthenticationCancelledException(CancellationToken token)
            : base("FTP authentication cancelled", token)
        {
        }
    }
}
