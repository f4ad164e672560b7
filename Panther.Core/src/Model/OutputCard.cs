/*
 * Base for output cards. It owns the output connector collection and serialises each connector as
 * a child element named after its runtime type. It supplies defaults that subclasses override: no
 * supported resolutions, no colour sampling and no resolution-change rules. It also checks
 * horizontal timing alignment against pixel clock bands and defines a comparer that treats
 * integers within a tolerance as equal.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Xml.Serialization;
using Panther.Core.Devices;

namespace Panther.Core.Model;

public abstract class OutputCard : Card, IOutputCard
{
    public List<int> SupportedCustomPixelClockValues = new List<int>();
    /// <summary>
    /// Treats two values that differ by 100 or less as equal.
    /// </summary>
    protected PixelClockComparer DefaultPixelClockComparer = new PixelClockComparer(100);

    public OutputConnectorCollection OutputConnectors { get; private set; }
    public bool SupportsCloningToSecondOutput { get; set; } = true;

    public OutputCard()
    {
        SetValue(AllowedCardCategory.Output, nameof(AllowedCardCategory), force: true);
        OutputConnectors = new OutputConnectorCollection(this);
    }
    /// <summary>
    /// Clears the collection and then drops it, so GetConnectors must not be called after closing.
    /// </summary>
    protected override void OnClosed()
    {
        OutputConnectors.Clear();
        OutputConnectors = null;
        base.OnClosed();
    }

    public override void OnSerialise(XElement node, ISerializeManager manager)
    {
        base.OnSerialise(node, manager);

        // Connector elements follow the base content, one per connector, each named by its class,
        // for example SDI12GOutputConnector.
        foreach (Connector connector in GetConnectors())
        {
            XElement connectorNode = new XElement(connector.GetType().Name);
            node.Add(connectorNode);
            connector.OnSerialise(connectorNode, manager);
        }            
    }
    public virtual void ApplyResolutionChangedRules(VideoOutputConnector referenced)
    {
        return;
    }

    /// <summary>
    /// Rejects every resolution unless a subclass overrides this.
    /// </summary>
    public virtual bool IsSupportedResolution(Resolution r, OutputConnector output)
    {
        return false;
    }
    public virtual ColourSampling[] SupportedColourSampling
    {
        get
        {
            return Array.Empty<ColourSampling>();
        }
    }

    public override IEnumerable<Connector> GetConnectors()
    {
        foreach (OutputConnector outputConnector in OutputConnectors)
        {
            yield return outputConnector;
        }
    }

    /// <summary>
    /// At 148500000 or below, any timing passes. Up to 297000000, HActive, sync pulse and both
    /// porches must all be even. Above that, all four must divide by 4, so an HActive of 1366 fails
    /// while 3840 passes if the other three also divide by 4.
    /// </summary>
    protected virtual bool IsHActiveValid(Resolution r)
    {
        if (r.PixelClock <= 148500000)
        {
            return true;
        }
        else if (r.PixelClock > 148500000 && r.PixelClock <= 297000000)
        {
            return r.HActive % 2 == 0 && r.HSyncPulse % 2 == 0 && r.HBackPorch % 2 == 0 && r.HFrontPorch % 2 == 0;
        }
        else if (r.PixelClock > 297000000)
        {
            return r.HActive % 4 == 0 && r.HSyncPulse % 4 == 0 && r.HBackPorch % 4 == 0 && r.HFrontPorch % 4 == 0;
        }
        else
        {
            return false;
        }
    }
}

public class PixelClockComparer : IEqualityComparer<int>
{
    public int Tolerance { get; set; }
    public PixelClockComparer(int tolernace)
    {
        Tolerance = tolernace;
    }
    /// <summary>
    /// Not transitive: with a tolerance of 100, 0 equals 100 and 100 equals 200, but 0 does not
    /// equal 200.
    /// </summary>
    public bool Equals(int x, int y)
    {
        return Math.Abs(x - y) <= Tolerance;
    }

    public int GetHashCode(int obj)
    {
        return obj.GetHashCode();
    }
}
