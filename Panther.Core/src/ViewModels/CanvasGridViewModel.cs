/*
 * Keeps a canvas grid's spacing and line thickness in step with the wall pixel size and the editor
 * pixel mode. Start subscribes to four messages and OnDisposeManaged releases them, so the
 * handlers only run between those two calls. While the wall pixel size is changing, the old size
 * is kept and, in physical mode, the spacing in canvas points is recomputed from its micron value.
 * The changed message then raises notifications for the bound spacing properties.
 */
using System;
using Panther.Core.Services;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;
using Panther.Core.MVVM;

namespace Panther.Core.ViewModels;

public class CanvasGridViewModel : BaseViewModel
{
    #region Fields
    private MvxSubscriptionToken _editorPixelModeChangedMessageToken;
    private MvxSubscriptionToken _propertyChangedMessageToken;
    private MvxSubscriptionToken _wallPixelSizeChangingMessageToken;
    private MvxSubscriptionToken _wallPixelSizeChangedMessageToken;
    #endregion

    #region Methods
    public override void Start()
    {
        // The pixel-mode and property messages arrive on the main thread, while the two wall pixel
        // size messages use plain Subscribe.
        _editorPixelModeChangedMessageToken = Messenger.SubscribeOnMainThread<EditorPixelModeChangedMessage>(OnEditorPixelModeChanged);
        _propertyChangedMessageToken = Messenger.SubscribeOnMainThread<PropertyChangedMessage>(OnPropertyChangedMessage);
        _wallPixelSizeChangingMessageToken = Messenger.Subscribe<WallPixelSizeChangingMessage>(DoWallPixelSizeChanging);
        _wallPixelSizeChangedMessageToken = Messenger.Subscribe<WallPixelSizeChangedMessage>(DoWallPixelSizeChanged);
    }

    protected override void OnDisposeManaged()
    {
        base.OnDisposeManaged();
        Messenger?.UnsubscribeGuarded(ref _editorPixelModeChangedMessageToken);
        Messenger?.UnsubscribeGuarded(ref _propertyChangedMessageToken);
        Messenger?.UnsubscribeGuarded(ref _wallPixelSizeChangingMessageToken);
        Messenger?.UnsubscribeGuarded(ref _wallPixelSizeChangedMessageToken);
    }
    #endregion

    #region Properties
    public Canvas Canvas { get; set; }
    public double WallXPixelSize { get; set; }
    public double WallYPixelSize { get; set; }
    public double OldWallXPixelSize { get; set; }
    public double OldWallYPixelSize { get; set; }

    public int GridLineThickness
    {
        get 
        {
            // The thickness is 1 unless the editor is in physical mode, where it becomes the X
            // wall pixel size rounded away from zero; for example, 2.5 gives 3, and the Y size is
            // never used.
            var xScale = 1;
            if (Application.ApplicationSettings.EditorPixelMode == PixelMode.Physical)
                xScale = (int)Math.Round((xScale * WallXPixelSize), MidpointRounding.AwayFromZero);

            return xScale;
        }
    }

    public double GridSpacingWidth 
    { 
        // Width uses the X wall pixel size and height uses the Y size, both read at call time.
        get => Application.CanvasPointsToWallPixels(Canvas.GridSpacingWidth, WallXPixelSize);
    }

    public double GridSpacingHeight
    {
        get => Application.CanvasPointsToWallPixels(Canvas.GridSpacingHeight, WallYPixelSize);
    }

    public double GridSpacingWidthPhysical 
    { 
        get => Application.CanvasPointsToMicrons(Canvas.GridSpacingWidth, WallXPixelSize, PixelMode.Physical);
        // The setter writes the converted canvas points straight to Canvas and raises no
        // notification itself.
        set => Canvas.GridSpacingWidth = Application.MicronsToCanvasPoints(value, WallXPixelSize, PixelMode.Physical);
    }

    public double GridSpacingHeightPhysical
    {
        get => Application.CanvasPointsToMicrons(Canvas.GridSpacingHeight, WallYPixelSize, PixelMode.Physical);
        set => Canvas.GridSpacingHeight = Application.MicronsToCanvasPoints(value, WallYPixelSize, PixelMode.Physical);
    }
    #endregion

    #region Events
    void UpdateGridSpacing()
    {
        // Only physical mode rescales; in other modes the spacing stays the same number of canvas
        // points.
        if (Application.ApplicationSettings.EditorPixelMode == PixelMode.Physical)
        {
            // The spacing is converted to microns with the old pixel size and divided by the new
            // one; for example, 500 divided by 40 is 12.5, and Math.Round with its default to-even
            // rule gives 12.
            var currentWidth = Application.CanvasPointsToMicrons(Canvas.GridSpacingWidth, OldWallXPixelSize, PixelMode.Physical);
            var currentHeight = Application.CanvasPointsToMicrons(Canvas.GridSpacingHeight, OldWallYPixelSize, PixelMode.Physical);

            var newWidth = (int)Math.Round((currentWidth / WallXPixelSize), 0);
            var newHeight = (int)Math.Round((currentHeight / WallYPixelSize), 0);

            Canvas.GridSpacingWidth = newWidth;
            Canvas.GridSpacingHeight = newHeight;
        }
    }

    private void OnEditorPixelModeChanged(EditorPixelModeChangedMessage obj)
    {
        RaisePropertyChanged(nameof(GridSpacingWidth));
        RaisePropertyChanged(nameof(GridSpacingHeight));
        RaisePropertyChanged(nameof(GridLineThickness));
    }

    private void OnPropertyChangedMessage(PropertyChangedMessage obj)
    {
        // Only Canvas senders are considered, and the reference comparison through object drops
        // messages whose configuration is not this Canvas's configuration.
        if (!(obj.Sender is Canvas))
            return;

        var models = (obj.Sender as DeviceModel)?.Configuration;
        if ((object)models != Canvas.Configuration)
            return;

        switch (obj.PropertyName)
        {
            // The message names are matched against this class's property names, so a Canvas
            // property is recognised only when it has the same name.
            case nameof(GridSpacingWidth):
                RaisePropertyChanged(nameof(GridSpacingWidth));
                RaisePropertyChanged(nameof(GridSpacingWidthPhysical));
                break;
            case nameof(GridSpacingHeight):
                RaisePropertyChanged(nameof(GridSpacingHeight));
                RaisePropertyChanged(nameof(GridSpacingHeightPhysical));
                break;
        }
    }

    private void DoWallPixelSizeChanging(WallPixelSizeChangingMessage obj)
    {
        // When Canvas is null, or it declines the update, the stored sizes and the spacing are
        // left untouched.
        if (Canvas?.ShouldUpdateWallPixelSize(obj) == true)
        {
            // A size of 0 means none has been seen yet, so the first message uses the incoming
            // size on both sides of the conversion instead of dividing by zero.
            OldWallXPixelSize = (WallXPixelSize == 0) ? obj.XPixelSize : WallXPixelSize;
            OldWallYPixelSize = (WallYPixelSize == 0) ? obj.YPixelSize : WallYPixelSize;

            WallXPixelSize = obj.XPixelSize;
            WallYPixelSize = obj.YPixelSize;

            UpdateGridSpacing();
        }
    }

    void DoWallPixelSizeChanged(WallPixelSizeChangedMessage obj)
    {
        // Notifications wait for the changed message; the changing handler only updates the
        // values.
        RaisePropertyChanged(nameof(GridSpacingWidth));
        RaisePropertyChanged(nameof(GridSpacingWidthPhysical));
        RaisePropertyChanged(nameof(GridSpacingHeight));
        RaisePropertyChanged(nameof(GridSpacingHeightPhysical));
    }
    #endregion
}
