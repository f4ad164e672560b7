/*
 * Adds serial port name, baud rate and a query for available port names.
 */
namespace Panther.Core.Networking
{
    public interface ISerialConnection : IConnection
    {
        string PortName { get; set; }
        int BaudRate { get; set; }
        string[] GetPortNames();
    }
}
