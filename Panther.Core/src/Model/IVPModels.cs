using Panther.Core.Model.FrontPanels;

namespace Panther.Core.Model
{
    // The properties the VPS10/VPS7 units hold for each kind of model, named by the VP metadata.

    /// <summary>
    /// Every model: its name on the unit and the alias the user gave it.
    /// </summary>
    public interface IVPDevice
    {
        string Alias { get; }
        string FullName { get; }
    }

    /// <summary>
    /// An audio output connector.
    /// </summary>
    public interface IVPOutputConnector
    {
        AudioEnable AudioEnable { get; }
    }

    /// <summary>
    /// An analogue audio output.
    /// </summary>
    public interface IVPAudioOutputConnector : IVPOutputConnector
    {
        AudioEnable AudioEnable { get; }
        AudioMute AudioMute { get; }
        int AudioFollowWindow { get; }
    }

    /// <summary>
    /// An S/PDIF output: the canvas layout it takes its audio from.
    /// </summary>
    public interface IVPSPDIFOutputConnector : IVPAudioOutputConnector
    {
        int Layout { get; }
    }

    /// <summary>
    /// A video output: its place on the canvas, picture, edge blend and bezels.
    /// </summary>
    public interface IVPVideoOutputConnector
    {
        AudioEnable AudioEnable { get; }
        AudioMute AudioMute { get; }
        int BottomBB { get; }
        int BottomEBPos { get; }
        int BottomOverlap { get; }
        int CenterX { get; }
        int CenterY { get; }
        int CentreBB { get; }
        ColourSampling ColourSampling { get; }
        ColourScale ColourScale { get; }
        CutToBlack CutToBlack { get; }
        DisplayType DisplayType { get; }
        EdgeBlend_Mode EdgeBlendMode { get; }
        string Equipment { get; }
        bool HasPositionError { get; }
        int Height { get; }
        bool IncludeInPreview { get; }
        InnerGrid InnerGrid { get; }
        bool IsLocked { get; }
        bool IsVisible { get; }
        Layout Layout { get; }
        int LeftBB { get; }
        int LeftEBPos { get; }
        int LeftOverlap { get; }
        OuterGrid OuterGrid { get; }
        int PhysicalBezelBottom { get; }
        int PhysicalBezelLeft { get; }
        int PhysicalBezelRight { get; }
        int PhysicalBezelTop { get; }
        Resolution Resolution { get; }
        int ResolutionHeight { get; }
        int ResolutionWidth { get; }
        int RightBB { get; }
        int RightEBPos { get; }
        int RightOverlap { get; }
        int Rotation { get; }
        double SCurve { get; }
        UnusedSpace ShowUnusedSpace { get; }
        int TopBB { get; }
        int TopEBPos { get; }
        int TopOverlap { get; }
        UseMaps UseMaps { get; }
        int Width { get; }
    }

    /// <summary>
    /// A video output with HDCP.
    /// </summary>
    public interface IVPHDCPVideoOutputConnector
    {
        HDCP_Active HDCPActive { get; }
        HDCP_Downstream HDCPDownstream { get; }
        HDCP_Status HDCPStatus { get; }
    }

    /// <summary>
    /// An HDMI 2K output.
    /// </summary>
    public interface IVPHDMI2KOutputConnector
    {
        HDMI HDMI { get; }
    }

    /// <summary>
    /// An HDMI 4K output.
    /// </summary>
    public interface IVPHDMI4KOutputConnector
    {
        HDMI HDMI { get; }
    }

    /// <summary>
    /// The backplane and power supply sensors.
    /// </summary>
    public interface IVPSystemSensorsSettings
    {
        int BP0v9_mA { get; }
        int BP0v9_mV { get; }
        int BP1v03_mV { get; }
        int BP1v2_mV { get; }
        int BP1v5_mV { get; }
        int BP1v8_mV { get; }
        int BP2v5_mV { get; }
        int BP3v0_mV { get; }
        int BP3v3_mV { get; }
        int BP5v0_mV { get; }
        int PSU1_mA { get; }
        int PSU1_mV { get; }
        int PSU2_mA { get; }
        int PSU2_mV { get; }
        int BP0v9_degC { get; }
        int BPTemperature_degC { get; }
        int BPFPGACore_degC { get; }
        int BPCenterLow_degC { get; }
        int PSU1_degC { get; }
        int PSU2_degC { get; }
        int PSU1Fan_RPM { get; }
        int PSU2Fan_RPM { get; }
    }

    /// <summary>
    /// The fans.
    /// </summary>
    public interface IVPSystemTemperatureControlSettings
    {
        int FanSpeed { get; }
        int FanRPM_Inlet0 { get; }
        int FanRPM_Inlet1 { get; }
        int FanRPM_Inlet2 { get; }
        int FanRPM_Inlet3 { get; }
        int FanRPM_FPGA { get; }
        int FanRPM_Exhaust0 { get; }
        int FanRPM_Exhaust1 { get; }
        int FanRPM_Exhaust2 { get; }
        int FanRPM_Exhaust3 { get; }
    }

    /// <summary>
    /// The front panel's button backlight.
    /// </summary>
    public interface IVPFrontPanelBacklight
    {
        int Brightness { get; }
    }

    /// <summary>
    /// The front panel's display.
    /// </summary>
    public interface IVPFrontPanelDisplay
    {
        int Brightness { get; }
        DisplayEnabled Enabled { get; }
        ShowIPAddress ShowIPAddress { get; }
        ShowServerName ShowServerName { get; }
    }
}
