namespace Panther.Core.Messaging.Messages;

/// <summary>
/// Stops the unit's file transfer service.
/// </summary>
public class StopFTPMessage : MessageBase
{
    public override void BuildMessage()
    {
        CommandText = "stopftp()";
        base.BuildMessage();
    }
}
