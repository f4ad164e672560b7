namespace Panther.Core.Messaging.Messages;

/// <summary>
/// login("user","password"): strings quoted, with '\' and '"' escaped by a backslash.
/// </summary>
public class LoginMessage : MessageBase
{
    public string Username { get; set; }
    public string Password { get; set; }

    public override void BuildMessage()
    {
        CommandText = $"login({Quote(Username)},{Quote(Password)})";
        base.BuildMessage();
    }

    public static string Quote(string text)
    {
        return "\"" + (text ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
    }
}
