using Panther.Core.Model;

namespace Panther.Core.Devices.Metadata;

/// <summary>
/// A slot keeps the common name and alias rules; its card is written as a child of its own.
/// </summary>
public class SlotMetaData : DeviceModelMetaData
{
}

/// <summary>
/// The card type is what a file needs to rebuild the card; status is only ever the unit's.
/// </summary>
public class CardMetaData : DeviceModelMetaData
{
    public override void OnBuild()
    {
        base.OnBuild();

        this[nameof(Card.Alias)].Access.Ignore();
        this[nameof(Card.CardType)].Access.DeviceRead().XmlReadWrite();
        this[nameof(Card.Status)].Access.DeviceRead().DeviceReadOnFullSync();
        this[nameof(Card.CurrentOperation)].Access.DeviceRead().DeviceReadOnFullSync();
    }
}

public class Media4KInputCardMetaData : CardMetaData
{
    public override void OnBuild()
    {
        base.OnBuild();

        this[nameof(Media4KInputCard.OperatingMode)].Access.ReadWrite();
    }
}

/// <summary>
/// Card data is polled from the unit and never kept in a file.
/// </summary>
public class CarddataMetaData : DeviceModelMetaData
{
    public override void OnBuild()
    {
        base.OnBuild();

        this[nameof(Carddata.FullName)].Access.Ignore();
        this[nameof(Carddata.Alias)].Access.Ignore();
        this[nameof(Carddata.Alerts)].Access.DeviceRead().DeviceReadOnFullSync();
        this[nameof(Carddata.CoreTemperature)].Access.DeviceRead().DeviceReadOnFullSync();
    }
}

public class TemperatureCardDataMetaData : CarddataMetaData
{
}

public class VPOutputCardDataMetaData : CarddataMetaData
{
    public override void OnBuild()
    {
        base.OnBuild();

        this[nameof(VPOutputCardData.MemoryStatus)].Access.DeviceRead().DeviceReadOnFullSync();
    }
}
