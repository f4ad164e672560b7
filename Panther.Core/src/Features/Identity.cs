namespace Panther.Core.Features
{
    /// <summary>
    /// The name a feature or mode is known by; identities with the same name are equal.
    /// </summary>
    public readonly record struct Identity(string Name)
    {
        public static implicit operator Identity(string name) => new Identity(name);

        public override string ToString() => Name;
    }
}
