/*
 * Sends "logout()", which the base class trims into CommandTextToSend.
 */
namespace Panther.Core.Messaging.Messages;

public class LogoutMessage : MessageBase
{
    public override void BuildMessage()
    {
        CommandText = "logout()";
        base.BuildMessage();
    }
}
