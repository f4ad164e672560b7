namespace Panther.Core.Messaging.Messages;

/// <summary>
/// Reads a property, an object or a list: "Slot1", "System.Time", "Windows".
/// </summary>
public class ReadMessage : MessageBase
{
}
