/*
 * Access metadata for video output connectors, built on the output connector rules. Most geometry,
 * edge-blend, bezel, audio and view flags are plain read-write. A few entries differ: an error
 * flag is XML-write only, Layout is device-write only, and the resolution dimensions are read from
 * the device and are read-write in XML. Subclasses for HDCP, HDMI and SDI outputs run this first
 * and then add to it.
 */
using Panther.Core.Devices.Metadata.Access;
using Panther.Core.Model;

namespace Panther.Core.Devices.Metadata;

public class VPVideoOutputConnectorMetaData : VPOutputConnectorMetaData
{
    public override void OnBuild()
    {
        // The output connector rules are built first; everything below is set after them for the
        // listed names.
        base.OnBuild();

        // Only an XML write is configured, so this flag gets no device access from these calls.
        this[nameof(IVPVideoOutputConnector.HasPositionError)].Access.XmlWrite();
        this[nameof(IVPVideoOutputConnector.ColourScale)].Access.ReadWrite();
        this[nameof(IVPVideoOutputConnector.ColourSampling)].Access.ReadWrite();
        this[nameof(IVPVideoOutputConnector.Resolution)].Access.ReadWrite();
        // Width and height come from the device, while Resolution above is fully read-write.
        this[nameof(IVPVideoOutputConnector.ResolutionWidth)].Access.DeviceRead().XmlReadWrite();
        this[nameof(IVPVideoOutputConnector.ResolutionHeight)].Access.DeviceRead().XmlReadWrite();
        // Layout gets only a device write here, so nothing in these calls reads it back or puts it
        // in XML.
        this[nameof(IVPVideoOutputConnector.Layout)].Access.DeviceWrite();
        this[nameof(IVPVideoOutputConnector.Width)].Access.ReadWrite();
        this[nameof(IVPVideoOutputConnector.Height)].Access.ReadWrite();
        this[nameof(IVPVideoOutputConnector.CenterX)].Access.ReadWrite();
        this[nameof(IVPVideoOutputConnector.CenterY)].Access.ReadWrite();
        this[nameof(IVPVideoOutputConnector.Rotation)].Access.ReadWrite();
        this[nameof(IVPVideoOutputConnector.CutToBlack)].Access.ReadWrite();
        this[nameof(IVPVideoOutputConnector.DisplayType)].Access.ReadWrite();
        this[nameof(IVPVideoOutputConnector.EdgeBlendMode)].Access.ReadWrite();
        this[nameof(IVPVideoOutputConnector.OuterGrid)].Access.ReadWrite();
        this[nameof(IVPVideoOutputConnector.InnerGrid)].Access.ReadWrite();
        this[nameof(IVPVideoOutputConnector.LeftEBPos)].Access.ReadWrite();
        this[nameof(IVPVideoOutputConnector.RightEBPos)].Access.ReadWrite();
        this[nameof(IVPVideoOutputConnector.TopEBPos)].Access.ReadWrite();
        this[nameof(IVPVideoOutputConnector.BottomEBPos)].Access.ReadWrite();
        this[nameof(IVPVideoOutputConnector.LeftOverlap)].Access.ReadWrite();
        this[nameof(IVPVideoOutputConnector.RightOverlap)].Access.ReadWrite();
        this[nameof(IVPVideoOutputConnector.TopOverlap)].Access.ReadWrite();
        this[nameof(IVPVideoOutputConnector.BottomOverlap)].Access.ReadWrite();
        this[nameof(IVPVideoOutputConnector.CentreBB)].Access.ReadWrite();
        this[nameof(IVPVideoOutputConnector.LeftBB)].Access.ReadWrite();
        this[nameof(IVPVideoOutputConnector.RightBB)].Access.ReadWrite();
        this[nameof(IVPVideoOutputConnector.TopBB)].Access.ReadWrite();
        this[nameof(IVPVideoOutputConnector.BottomBB)].Access.ReadWrite();
        this[nameof(IVPVideoOutputConnector.SCurve)].Access.ReadWrite();
        this[nameof(IVPVideoOutputConnector.Equipment)].Access.ReadWrite();
        this[nameof(IVPVideoOutputConnector.PhysicalBezelTop)].Access.ReadWrite();
        this[nameof(IVPVideoOutputConnector.PhysicalBezelBottom)].Access.ReadWrite();
        this[nameof(IVPVideoOutputConnector.PhysicalBezelLeft)].Access.ReadWrite();
        this[nameof(IVPVideoOutputConnector.PhysicalBezelRight)].Access.ReadWrite();

        // Audio entries are set here as well as in the audio metadata, since video connectors do
        // not inherit from it.
        this[nameof(IVPVideoOutputConnector.AudioEnable)].Access.ReadWrite();
        this[nameof(IVPVideoOutputConnector.AudioMute)].Access.ReadWrite();

        // The last group covers locking, visibility, preview, maps and unused-space display, all
        // plain read-write.
        this[nameof(IVPVideoOutputConnector.IsLocked)].Access.ReadWrite();
        this[nameof(IVPVideoOutputConnector.IsVisible)].Access.ReadWrite();
        this[nameof(IVPVideoOutputConnector.IncludeInPreview)].Access.ReadWrite();
        this[nameof(IVPVideoOutputConnector.UseMaps)].Access.ReadWrite();
        this[nameof(IVPVideoOutputConnector.ShowUnusedSpace)].Access.ReadWrite();
    }
}
