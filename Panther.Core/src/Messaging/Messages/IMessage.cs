using Panther.Core.Messaging.Errors;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Panther.Core.Messaging.Messages;

/// <summary>
/// Interface for an API message class
/// </summary>
public interface IMessage
{
    #region properties

    /// <summary>
    /// CommandTextToSend is the text actually sent, which may differ from CommandText.
    /// </summary>
    string CommandText { get; set; }
    string CommandTextToSend { get; set; }

    bool HasErrors { get; }
    List<IError> Errors { get; }
    List<string> Response { get; }

    /// <summary>
    /// How long to wait for a response.
    /// </summary>
    int ResponseTimeout { get; set; }

    bool HasResponseStarted { get; set; }

    /// <summary>
    /// Set when the response came from the cache and not the device.
    /// </summary>
    bool IsFromCache { get; set; }

    ResponseCode ResponseCode { get; }
    
    #endregion properties

    #region methods

    /// <summary>
    /// BuildMessage and PrepareMessage prepare the text before it is sent.
    /// </summary>
    void BuildMessage();
    void PrepareMessage();
    /// <summary>
    /// Passes each response line to the message.
    /// </summary>
    bool ProcessLine(string line);
    /// <summary>
    /// Returns true when this line ends the response.
    /// </summary>
    bool HasResponseFinished(string line);
    void Completed(ResponseCode responseCode);

    /// <summary>
    /// Wait for a message to be completed.
    /// </summary>
    /// <returns>true if the message was successful, false otherwise.</returns>
    Task<ResponseCode> WaitAsync();

    /// <summary>
    /// With usePropertyFullPath false, the short property name is used for the lookup.
    /// </summary>
    bool TryGetValue(string propertyName, out string value, bool usePropertyFullPath = true);
    string GetValue(string propertyName, bool usePropertyFullPath = true);

    #endregion methods
}

/// <summary>
/// NotCompleted is the default (0) until Completed is called. NoResponse: the unit never answered.
/// </summary>
public enum ResponseCode
{
    NotCompleted,
    Success,
    Faulted,
    NoResponse
}
