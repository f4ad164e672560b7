using Panther.Core.Helpers;

namespace Panther.Core.Model
{
    /// <summary>
    /// Encryption choices: None as zero, or aes128, aes128stb or aes256.
    /// </summary>
    public enum EncryptionMode
    {
        None,
        aes128,
        aes128stb,
        aes256
    }
}
