using System;
using System.Collections.Generic;

namespace Panther.Core.Messaging.Errors;

/// <summary>
/// An error the unit reported for a command, from a line "!Error &lt;code&gt; : &lt;description&gt;".
/// Known codes become their own subclass; an unknown code is kept as an ErrorBase with its number.
/// </summary>
public class ErrorBase : IError
{
    private static readonly Dictionary<int, Func<ErrorBase>> _errorsByCode = new()
    {
        [ErrorIdentifierOrCommandIsExpected.CodeID] = () => new ErrorIdentifierOrCommandIsExpected(),
        [ErrorSyntaxError.CodeID] = () => new ErrorSyntaxError(),
        [ErrorIdentifierTooLong.CodeID] = () => new ErrorIdentifierTooLong(),
        [ErrorCommaOrCloseBracketExpected.CodeID] = () => new ErrorCommaOrCloseBracketExpected(),
        [ErrorMoreParametersExpected.CodeID] = () => new ErrorMoreParametersExpected(),
        [ErrorUnrecognisedFieldName.CodeID] = () => new ErrorUnrecognisedFieldName(),
        [ErrorUnterminatedString.CodeID] = () => new ErrorUnterminatedString(),
        [ErrorFieldIsReadOnly.CodeID] = () => new ErrorFieldIsReadOnly(),
        [ErrorErrorWritingToField.CodeID] = () => new ErrorErrorWritingToField(),
        [ErrorNotLoggedIn.CodeID] = () => new ErrorNotLoggedIn(),
        [ErrorInvalidUsernameOrPassword.CodeID] = () => new ErrorInvalidUsernameOrPassword(),
        [ErrorIncorrectFunctionArguments.CodeID] = () => new ErrorIncorrectFunctionArguments(),
        [ErrorTooManyUsersLoggedIn.CodeID] = () => new ErrorTooManyUsersLoggedIn(),
        [ErrorOperationNotPossibleInStandby.CodeID] = () => new ErrorOperationNotPossibleInStandby(),
        [ErrorStoryboardCurrentlyRunning.CodeID] = () => new ErrorStoryboardCurrentlyRunning(),
        [ErrorFrontPanelCustomPresetEditingInProgess.CodeID] = () => new ErrorFrontPanelCustomPresetEditingInProgess(),
    };

    public ErrorBase(int code)
    {
        Code = code;
        Description = $"Error {code}";
    }

    public string Description { get; set; }
    public int Code { get; set; }

    /// <summary>
    /// The error for a code, carrying the unit's description when it sent one.
    /// </summary>
    public static ErrorBase Create(int code, string description)
    {
        var error = _errorsByCode.TryGetValue(code, out var create) ? create() : new ErrorBase(code);

        if (!string.IsNullOrWhiteSpace(description))
        {
            error.Description = description.Trim();
        }

        return error;
    }

    public override string ToString() => $"{Code} : {Description}";
}
