/*
 * Keeps an output connector's default settings, message subscriptions and close-down steps. The
 * constructor first stores a default value under each property name the getters read, then
 * subscribes to four messenger messages. Each handler drops messages that do not concern this
 * connector's own layout, configuration or resolution, comparing by reference, and otherwise
 * reruns ApplyRules to recompute the validation flags. Create attaches the device configuration
 * after construction and replaces the CloneOutput default with the variant's default. On close,
 * the map handler is detached first and the four stored tokens are unsubscribed afterwards.
 */
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices;
using Panther.Core.Extensions;
using Panther.Core.Helpers;
using Panther.Core.Model.Equipment;
using Panther.Core.Providers;
using Panther.Core.Services;
using Panther.Core.ViewModels;
using Panther.Core.ViewModels.EdgeBlend;
using System;
using System.Collections.Generic;

namespace Panther.Core.Model;

public abstract partial class VideoOutputConnector
{
    /// <summary>
    /// The tokens are kept as fields because the messenger subscriptions are tied to their
    /// lifetime; OnClosed passes them by ref to unsubscribe.
    /// </summary>
    private MvxSubscriptionToken _layoutFrameRateChangedMessageToken;
    private MvxSubscriptionToken _configurationLoadCompletedMessageToken;
    private MvxSubscriptionToken _undoRedoCompleteMessageToken;
    private MvxSubscriptionToken _resolutionPropertyChangedMessageToken;

    public VideoOutputConnector()
    {
        // Each name string must match the nameof key used by the property, because every getter
        // casts GetValue straight to its type.
        SetValue(CloneOutput.Off, "CloneOutput", Operation.DefaultValue, true, true);
        SetValue(CutToBlack.Off, "CutToBlack", Operation.DefaultValue, true, true);
        SetValue(HDMI.Not_Found, "HDMI", Operation.DefaultValue, true, true);
        SetValue(ColourScale.SDR_YCCL_709, "ColourScale", Operation.DefaultValue, true, true);
        SetValue(ColourSampling.s444_8, "ColourSampling", Operation.DefaultValue, true, true);
        // Non-null placeholder objects let ApplyRules read Layout.FrameRateObject and compare
        // Resolution without a null check.
        SetValue(Model.Resolution.NullResolution, "Resolution", Operation.DefaultValue, true, true);
        SetValue(Model.Layout.NoLayout, "Layout", Operation.DefaultValue, true, true);
        SetValue(DisplayType.Monitor, "DisplayType", Operation.DefaultValue, true, true);
        SetValue(EdgeBlend_Mode.Off, "EdgeBlendMode", Operation.DefaultValue, true, true);
        SetValue(OuterGrid.Off, "OuterGrid", Operation.DefaultValue, true, true);
        SetValue(InnerGrid.Off, "InnerGrid", Operation.DefaultValue, true, true);
        // The literal must be 1.0, not 1, because the gamma getters unbox to double and a boxed
        // int would throw InvalidCastException.
        SetValue(1.0, "GammaRed", Operation.DefaultValue, true, true);
        SetValue(1.0, "GammaGreen", Operation.DefaultValue, true, true);
        SetValue(1.0, "GammaBlue", Operation.DefaultValue, true, true);
        // SCurve starts at its floor of 0.3, the same minimum its setter enforces.
        SetValue(MinimumSCurve, "SCurve", Operation.DefaultValue, true, true);
        SetValue(NoEquipment, "Equipment", Operation.DefaultValue, true, true);
        SetValue(80, "LeftOverlap", Operation.DefaultValue, true, true);
        SetValue(80, "TopOverlap", Operation.DefaultValue, true, true);
        SetValue(80, "RightOverlap", Operation.DefaultValue, true, true);
        SetValue(80, "BottomOverlap", Operation.DefaultValue, true, true);
        SetValue(0.0, "AspectRatio", Operation.DefaultValue, true, true);
        SetValue(true, "IsVisible", Operation.DefaultValue, true, true);
        SetValue(false, "IsLocked", Operation.DefaultValue, true, true);
        SetValue(AudioEnable.On, "AudioEnable", Operation.DefaultValue, true, true);
        SetValue(UseMaps.No, "UseMaps", Operation.DefaultValue, true, true);
        SetValue(UnusedSpace.Black, "ShowUnusedSpace", Operation.DefaultValue, true, true);
        SetValue(true, "IncludeInPreview", Operation.DefaultValue, true, true);

        // subscribe to messages
        _layoutFrameRateChangedMessageToken = Mvx.IoCProvider.Resolve<IMvxMessenger>().Subscribe<LayoutFrameRateChangedMessage>(OnLayoutFrameRateChanged);
        _configurationLoadCompletedMessageToken = Mvx.IoCProvider.Resolve<IMvxMessenger>().Subscribe<ConfigurationLoadCompletedMessage>(OnConfigurationLoadCompleted);
        _undoRedoCompleteMessageToken = Mvx.IoCProvider.Resolve<IMvxMessenger>().Subscribe<UndoRedoCompleteMessage>(OnUndoRedoComplete);
        _resolutionPropertyChangedMessageToken = Mvx.IoCProvider.Resolve<IMvxMessenger>().Subscribe<ResolutionPropertyChangedMessage>(OnResolutionPropertyChanged);
    }

    public VideoOutputConnector OutputConnector { get; set; }

    /// <summary>
    /// Starts empty, so IsParent is false until children are added.
    /// </summary>
    public List<IPlaceableItem> Children { get; set; } = [];

    public void Create(DeviceConfiguration configuration)
    {
        Configuration = configuration;

        // With no configuration the value 0 is cast to CloneOutput; otherwise the variant's
        // CloneOutputDefault is used.
        SetValue((CloneOutput)(Configuration is null ? 0 : (int)Configuration.Variant.CloneOutputDefault), "CloneOutput", Operation.DefaultValue, false, true);
    }

    protected override void OnClosing()
    {
        // Detaches the map handler before the base close runs; reading OutputMaps here builds the
        // 32 maps if nothing has built them yet.
        OnClosingMaps();

        base.OnClosing();
    }

    protected override void OnClosed()
    {
        Messenger?.UnsubscribeGuarded(ref _layoutFrameRateChangedMessageToken);
        Messenger?.UnsubscribeGuarded(ref _configurationLoadCompletedMessageToken);
        Messenger?.UnsubscribeGuarded(ref _undoRedoCompleteMessageToken);
        Messenger?.UnsubscribeGuarded(ref _resolutionPropertyChangedMessageToken);

        base.OnClosed();
    }

    /// <summary>
    /// A null Layout compares against null, so a message whose Canvas is also null returns true.
    /// </summary>
    public bool ShouldUpdateWallPixelSize(WallPixelSizeChangingMessage obj) => ReferenceEquals(obj.Canvas, Layout?.Canvas);

    private void OnLayoutFrameRateChanged(LayoutFrameRateChangedMessage obj)
    {
        // The maps get every frame-rate change before the layout filter, so they can react even
        // when the message is for another layout.
        OutputMaps?.OnLayoutFrameRateChanged(obj);

        if (!ReferenceEquals(obj.Layout, Layout))
        {
            return;
        }

        ApplyRules();
    }

    private void OnConfigurationLoadCompleted(ConfigurationLoadCompletedMessage obj)
    {
        if (!ReferenceEquals(obj.Configuration, Configuration))
        {
            return;
        }

        ApplyRules();
    }

    private void OnUndoRedoComplete(UndoRedoCompleteMessage obj)
    {
        if (!ReferenceEquals(obj.Sender, Configuration))
        {
            return;
        }

        // The aspect ratio is captured from the restored size before the rules run on it.
        CaptureAspectRatio();
        ApplyRules();
    }
}
