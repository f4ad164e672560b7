namespace Panther.Core.Model
{
    /// <summary>
    /// FTP TLS switch where Yes, not No, is the zero default.
    /// </summary>
    public enum FtpUseTls
    {
        Yes,
        No
    }
}
