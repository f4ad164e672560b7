/*
 * Marks a card class with a single card-type string, which subclasses inherit and CardTypeID
 * exposes.
 */
using System;

namespace Panther.Core.Model;

[AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
public class CardTypeAttribute : Attribute
{
    public CardTypeAttribute(string cardType)
    {
        CardTypeID = cardType;
    }

    public string CardTypeID { get; private set; }
}
