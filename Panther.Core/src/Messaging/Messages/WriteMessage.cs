namespace Panther.Core.Messaging.Messages;

/// <summary>
/// Sets a property: "Window1.Rotation = 170". The unit answers with the value it stored.
/// </summary>
public class WriteMessage : MessageBase
{
}
