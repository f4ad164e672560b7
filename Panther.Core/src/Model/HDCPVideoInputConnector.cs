/*
 * Adds HDCP settings (enabled, required, status and version) to a window-source video input, with
 * defaults seeded in the constructor. Setting HDCPRequired also updates HDCPStatus: Off gives
 * None, Required gives v1_4, and any other value leaves the status as it was. Both required and
 * status bypass undo tracking and are excluded from property reset, so they are not restored with
 * other settings.
 */
namespace Panther.Core.Model
{
    public abstract class HDCPVideoInputConnector : WindowSourceVideoInputConnector
    {
        public HDCPVideoInputConnector() : base()
        {
            SetValue(HDCP_Enabled.Supported, nameof(HDCPEnabled));
            SetValue(HDCP_Required.Off, nameof(HDCPRequired));
            SetValue(HDCP_Status.None, nameof(HDCPStatus));
            SetValue(HDCP_Version.v1_4, nameof(HDCPVersion));
        }
        
        public virtual HDCP_Enabled HDCPEnabled
        {
            set { SetValue(value, nameof(HDCPEnabled)); }
            get { return (HDCP_Enabled)GetValue(nameof(HDCPEnabled)); }
        }

        [DoNotResetProperty]
        public virtual HDCP_Required HDCPRequired
        {
            set
            {
                // The value is stored first, then the status is derived from it; the status change
                // is not undo-tracked either.
                SetValueNoTrackUndo(value);
                SetHDCPStatusInternal(value);
            }
            get { return (HDCP_Required)GetValue(nameof(HDCPRequired)); }
        }

        [DoNotResetProperty]
        public HDCP_Status HDCPStatus
        {
            set { SetValueNoTrackUndo(value); }
            get { return (HDCP_Status)GetValue(nameof(HDCPStatus)); }
        }

        public HDCP_Version HDCPVersion
        {
            set { SetValue(value, nameof(HDCPVersion)); }
            get { return (HDCP_Version)GetValue(nameof(HDCPVersion)); }
        }

        void SetHDCPStatusInternal(HDCP_Required value)
        {
            switch (value)
            {
                case HDCP_Required.Off:
                    HDCPStatus = HDCP_Status.None;
                    break;
                case HDCP_Required.Required:
                    HDCPStatus = HDCP_Status.v1_4;
                    break;
                // Any HDCP_Required value other than Off or Required leaves HDCPStatus unchanged.
                default:
                    break;
            }
        }
    }
}
