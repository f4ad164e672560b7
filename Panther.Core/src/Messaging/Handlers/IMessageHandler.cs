/*
 * Pairs a line test, CanHandle, with a settable string-to-bool handler.
 */
using System;

namespace Panther.Core.Messaging.Handlers;

public interface IMessageHandler
{
    bool CanHandle(string line);

    public Func<string, bool> Handler { get; set; }
}
