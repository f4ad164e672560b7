/*
 * Builds the registry of model types and their metadata classes, one Register call per pair in the
 * constructor. Base settings types such as EthernetSettingsBase and DHCPSettingsBase get their own
 * entries beside the derived types. This matters because the metadata classes inherit their rule
 * sets from one another through OnBuild.
 */
using Panther.Core.Model;

namespace Panther.Core.Devices.Metadata;

public class CommonMetaDataManager : MetaDataManager
{
    public CommonMetaDataManager()
    {
        Register<DeviceModel, DeviceModelMetaData>();
        Register<EthernetSettingsBase, EthernetSettingsBaseMetaData>();
        Register<DHCPSettingsBase, DHCPSettingsBaseMetaData>();
        Register<EthernetSettings, EthernetSettingsMetaData>();
        Register<DHCPSettings, DHCPSettingsMetaData>();
        Register<AvipEthernetSettings, AvipEthernetSettingsMetaData>();
        Register<AvipEthernetDhcpSettings, AvipEthernetDhcpSettingsMetaData>();
        Register<NetworkClientsSettings, NetworkClientsSettingsMetaData>();
        Register<SystemServicesSettings, SystemServicesSettingsMetaData>();
        Register<SecuritySettings, SecuritySettingsMetaData>();
        Register<SecurityDefaultsSettings, SecurityDefaultsSettingsMetaData>();
        Register<TimeSettings, TimeSettingsMetaData>();
        Register<CurrentCertificateSettings, CurrentCertificateSettingsMetaData>();
        Register<UserCertificateSettings, UserCertificateSettingsMetaData>();
        Register<NtpSettings, NtpSettingsMetaData>();

        Register<Edid, EdidMetaData>();
        Register<Font, FontMetaData>();
        Register<FtpClientSettings, FtpClientSettingsMetaData>();
        // The pairing comes from the two type arguments, not from matching names, so SNMPSettings
        // is paired with SNMPServiceSettingsMetaData.
        Register<SNMPSettings, SNMPServiceSettingsMetaData>();
        Register<IPStream, IPStreamMetaData>();
        Register<Keyframe, KeyframeMetaData>();
        Register<Playlist, PlaylistMetaData>();
        Register<Resolution, ResolutionMetaData>();
        Register<TPG, TPGMetaData>();


        Register<Slot, SlotMetaData>();
        Register<Card, CardMetaData>();
        Register<Carddata, CarddataMetaData>();
        Register<TemperatureCardData, TemperatureCardDataMetaData>();
        Register<VPOutputCardData, VPOutputCardDataMetaData>();
        Register<Media4KInputCard, Media4KInputCardMetaData>();

        Register<AvipLabel, AvipLabelMetaData>();
        // Types in sub-namespaces of Panther.Core.Model need the Model. prefix, because the using
        // directive does not bring nested namespaces into scope.
        Register<Model.Playlists.ActiveQueue, ActiveQueueMetaData>();
        Register<Model.Playlists.ActiveQueueItemBase, ActiveQueueItemBaseMetaData>();

        Register<Model.Storage.MediaStorage, MediaStorageMetaData>();
        Register<Model.Storage.USBStorage, USBStorageMetaData>();
        Register<Model.Storage.InternalStorage, InternalStorageMetaData>();
        Register<Model.Markers.Marker, MarkerMetaData>();
        Register<GuideLine, GuideLineMetaData>();
    }
}
