using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Panther.Core.Messaging.Errors;

namespace Panther.Core.Messaging.Messages;

/// <summary>
/// A command line sent to the unit and its reply, framed as stubs/Device/README.md describes:
/// "path = value" lines and "!Error code : text" lines, ended by "!Done &lt;command&gt;" or
/// "!Failed &lt;command&gt;" (the command as sent).
/// </summary>
public abstract class MessageBase : IMessage
{
    public const string DonePrefix = "!Done ";
    public const string FailedPrefix = "!Failed ";
    public const string ErrorPrefix = "!Error ";

    private TaskCompletionSource<ResponseCode> _completion = NewCompletion();

    public string CommandText { get; set; }
    public string CommandTextToSend { get; set; }

    public bool HasErrors => Errors.Count > 0;
    public List<IError> Errors { get; } = new();
    public List<string> Response { get; } = new();

    public int ResponseTimeout { get; set; } = 5000;
    public bool HasResponseStarted { get; set; }
    public bool IsFromCache { get; set; }
    public ResponseCode ResponseCode { get; private set; }

    /// <summary>
    /// The unit echoes the request trimmed in its end line, so it is sent trimmed.
    /// </summary>
    public virtual void BuildMessage()
    {
        CommandTextToSend = CommandText?.Trim();
    }

    /// <summary>
    /// Clears any earlier reply, so the message can be sent again after a timeout.
    /// </summary>
    public virtual void PrepareMessage()
    {
        Response.Clear();
        Errors.Clear();
        HasResponseStarted = false;
        IsFromCache = false;
        ResponseCode = ResponseCode.NotCompleted;
        _completion = NewCompletion();
    }

    /// <summary>
    /// Takes a line of this message's reply; false when the line belongs to another command.
    /// </summary>
    public virtual bool ProcessLine(string line)
    {
        if (IsEndLine(line, out var command))
        {
            if (command != CommandTextToSend)
            {
                return false;
            }
        }
        else if (line.StartsWith(ErrorPrefix))
        {
            Errors.Add(ParseError(line));
        }
        else
        {
            Response.Add(line);
        }

        HasResponseStarted = true;
        return true;
    }

    public virtual bool HasResponseFinished(string line)
    {
        return IsEndLine(line, out var command) && command == CommandTextToSend;
    }

    public void Completed(ResponseCode responseCode)
    {
        ResponseCode = responseCode;
        _completion.TrySetResult(responseCode);
    }

    public Task<ResponseCode> WaitAsync()
    {
        return _completion.Task;
    }

    /// <summary>
    /// The unit's names are not case-sensitive.
    /// </summary>
    private static bool SameName(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// With usePropertyFullPath the line's path must be the property's full path (the command
    /// read, or the command read plus the property); otherwise the last part of the path is
    /// compared.
    /// </summary>
    public bool TryGetValue(string propertyName, out string value, bool usePropertyFullPath = true)
    {
        foreach (var line in Response)
        {
            if (!line.TryExtractMenuValue(out var path, out var lineValue))
            {
                continue;
            }

            var matches = usePropertyFullPath
                ? SameName(path, propertyName) || SameName(path, CommandText + "." + propertyName) || (SameName(path, CommandText) && SameName(path.LastPathPart(), propertyName))
                : SameName(path.LastPathPart(), propertyName);

            if (matches)
            {
                value = lineValue;
                return true;
            }
        }

        value = null;
        return false;
    }

    public string GetValue(string propertyName, bool usePropertyFullPath = true)
    {
        return TryGetValue(propertyName, out var value, usePropertyFullPath) ? value : string.Empty;
    }

    public override string ToString() => CommandTextToSend ?? CommandText;

    /// <summary>
    /// "!Done cmd" or "!Failed cmd": the end of the reply to cmd.
    /// </summary>
    public static bool IsEndLine(string line, out string command)
    {
        command = line.StartsWith(DonePrefix) ? line[DonePrefix.Length..]
                : line.StartsWith(FailedPrefix) ? line[FailedPrefix.Length..]
                : null;
        return command != null;
    }

    /// <summary>
    /// "!Error -132 : Invalid username or password".
    /// </summary>
    public static IError ParseError(string line)
    {
        var text = line[ErrorPrefix.Length..];
        var separator = text.IndexOf(" : ");
        var codeText = separator < 0 ? text : text[..separator];
        var description = separator < 0 ? "" : text[(separator + 3)..];
        return ErrorBase.Create(int.TryParse(codeText.Trim(), out var code) ? code : 0, description);
    }

    private static TaskCompletionSource<ResponseCode> NewCompletion() => new(TaskCreationOptions.RunContinuationsAsynchronously);
}
