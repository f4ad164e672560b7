namespace Panther.Core.Messaging.Messages;

/// <summary>
/// Runs a method or a set with a side effect: "Stbd1.Save()", "Preset.Take = 3".
/// </summary>
public class CommandMessage : MessageBase
{
}
