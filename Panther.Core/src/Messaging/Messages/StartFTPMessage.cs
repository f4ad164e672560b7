namespace Panther.Core.Messaging.Messages;

/// <summary>
/// Starts the unit's file transfer service.
/// </summary>
public class StartFTPMessage : MessageBase
{
    public override void BuildMessage()
    {
        CommandText = "startftp()";
        base.BuildMessage();
    }
}
