// Stand-in for a video-wall processor's object tree (the unit itself cannot be had): the
// "Name.Name.Name = value" state the line protocol reads and writes. Names are not case-sensitive.
namespace Device;

public sealed class Node
{
    public Node(string name, string value = null)
    {
        Name = name;
        Value = value;
    }

    public string Name { get; }

    /// <summary>Null for an object or a list; a leaf holds text.</summary>
    public string Value { get; set; }

    public bool ReadOnly { get; set; }

    public List<Node> Children { get; } = new();

    public bool IsLeaf => Value != null;

    public Node Child(string name) => Children.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));

    /// <summary>The child, made as an object when missing.</summary>
    public Node Ensure(string name)
    {
        var child = Child(name);
        if (child == null)
        {
            child = new Node(name);
            Children.Add(child);
        }

        return child;
    }

    /// <summary>Sets a leaf ("Width", "1920") and returns this node, for seeding.</summary>
    public Node Set(string name, object value, bool readOnly = false)
    {
        var child = Child(name);
        if (child == null)
        {
            child = new Node(name);
            Children.Add(child);
        }

        child.Value = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        child.ReadOnly = readOnly;
        return this;
    }
}

/// <summary>
/// The root of the tree and dotted-path access to it.
/// </summary>
public sealed class StateTree
{
    public Node Root { get; } = new("root");

    public Node Find(string path)
    {
        var node = Root;
        foreach (var part in path.Split('.'))
        {
            node = node?.Child(part);
        }

        return node;
    }

    /// <summary>The node at path, made (as objects) along the way.</summary>
    public Node Ensure(string path)
    {
        var node = Root;
        foreach (var part in path.Split('.'))
        {
            node = node.Ensure(part);
        }

        return node;
    }

    public bool Remove(string path)
    {
        var split = path.LastIndexOf('.');
        var parent = split < 0 ? Root : Find(path[..split]);
        var node = parent?.Child(path[(split + 1)..]);
        return node != null && parent.Children.Remove(node);
    }
}
