namespace Panther.WPF.Services
{
    /// <summary>
    /// The channel server's data: one Item per channel, its members named as the server names them.
    /// </summary>
    public class EztvServer
    {
        public class Item
        {
            public string name { get; set; }
            public int number { get; set; }
            public string iPAddress { get; set; }
            public int port { get; set; }
            public string encryptionType { get; set; }
            public string encryptionKeyType { get; set; }
            public string encryptionKey { get; set; }
        }
    }
}
