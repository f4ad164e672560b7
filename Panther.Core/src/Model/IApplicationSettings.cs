using Panther.Core.Services;
using System;

namespace Panther.Core.Model
{
    /// <summary>
    /// Interface to define the commonized application settings for the Dashboard and API applications.
    /// </summary>
    public interface IApplicationSettings
    {
        /// <summary>
        /// Raised when application settings change.
        /// </summary>
        event EventHandler ApplicationSettingsChanged;

        PixelMode EditorPixelMode { get; set; }

        /// <summary>
        /// Execution mode of the dashboard.
        /// </summary>
        DashboardExecutionMode DashboardExecutionMode { get; set; }

        DisplayUnits EditorDisplayUnits { get; set; }

        RecentFilesCollection RecentFiles { get; set; }

        RecentDevicesCollection RecentDevices { get; set; }

        string ConnectToSerialDeviceLastPortName { get; set; }

        string ConnectToDeviceLastUsername { get; set; }

        string DeviceLastConnectTo { get; set; }

        string DefaultLanguage { get; set; }

        /// <summary>
        /// uint, so the value cannot be negative.
        /// </summary>
        uint MaxLogMessages { get; set; }

        bool ShouldTrackUsage { get; set; }
        /// <summary>
        /// Whether connections to the device are secured.
        /// </summary>
        bool IsSecureConnection { get; set; }

        string EztvServerIpAddress { get; set; }

        /// <summary>
        /// Stored as a plain string property.
        /// </summary>
        string EztvServerPassword { get; set; }

        bool IsUIScaling { get; set; }

        bool ShowLowDesktopResolutionDialog { get; set; }

        /// <summary>
        /// Maximum number of undo steps kept.
        /// </summary>
        int MaxUndoSteps { get; set; }
    }

    /// <summary>
    /// Interface is to be implemented by a class that has an audio input.
    /// </summary>
    public interface IAudioInputConnector
    {
        /// <summary>
        /// Whether audio enable can be changed on this connector.
        /// </summary>
        bool CanAudioEnable { get; }
        AudioEnable AudioEnable { get; set; }

        /// <summary>
        /// Audio level of the input.
        /// </summary>
        int AudioLevel { get; set; }

        AudioMute AudioMute { get; set; }
    }

    /// <summary>
    /// Interface to be implemented by a class that has an audio output.
    /// </summary>
    public interface IAudioOutputConnector
    {
        bool CanAudioEnable { get; }
        AudioEnable AudioEnable { get; set; }

        AudioMute AudioMute { get; set; }
    }

    /// <summary>
    /// Designed for button bars that used content that is to be edited.
    /// </summary>
    public interface IButtonBarContent
    {
        string Text { get; set; }
    }

    /// <summary>
    /// Interface to define a canvas objects geometry.
    /// </summary>
    public interface ICanvasPosition
    {
        /// <summary>
        /// Center, size and rotation are settable; left, top, right and bottom are read-only values
        /// derived from them.
        /// </summary>
        int CanvasCenterX { get; set; }
        int CanvasCenterY { get; set; }
        int CanvasLeft { get; }
        int CanvasTop { get; }
        int CanvasRight { get; }
        int CanvasBottom { get; }

        int CanvasWidth { get; set; }
        int CanvasHeight { get; set; }

        int CanvasRotation { get; set; }

        /// <summary>
        /// Read-only bezel sizes on each side.
        /// </summary>
        int CanvasBezelBottom { get; }
        int CanvasBezelLeft { get; }
        int CanvasBezelRight { get; }
        int CanvasBezelTop { get; }
    }

    /// <summary>
    /// Interface to be implementd by a class that has connectors.
    /// </summary>
    public interface IInputCard
    {
        /// <summary>
        /// Input connectors belonging to the card.
        /// </summary>
        InputConnectorCollection InputConnectors { get; }
    }
}
