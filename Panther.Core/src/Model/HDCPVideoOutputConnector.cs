/*
 * Keeps the HDCP settings of a video output connector as stored values and keeps the reported
 * status in step with the active state. Setting HDCPActive stores it through SetValueNoTrackUndo
 * and then derives HDCPStatus from it. Defaults are stored at construction so the getters' casts
 * find a value of the expected type.
 */
namespace Panther.Core.Model
{
    /// <summary>
    /// HDCP output base; setting the active state also derives the status.
    /// </summary>
    public class HDCPVideoOutputConnector : VideoOutputConnector, IVPHDCPVideoOutputConnector
    {
        public HDCPVideoOutputConnector() : base()
        {
            // The starting pair of Off and None matches the mapping that SetHDCPStatusInternal
            // applies, so a new connector is already consistent.
            SetValue(HDCP_Downstream.HoldOn, nameof(HDCPDownstream));
            SetValue(HDCP_Active.Off, nameof(HDCPActive));
            SetValue(HDCP_Status.None, nameof(HDCPStatus));
        }

        /// <summary>
        /// A new array on each call, so callers may change the copy they get.
        /// </summary>
        public virtual HDCP_Downstream[] SupportedHDCP_Downstream { get { return new HDCP_Downstream[] { 
            HDCP_Downstream.HoldOn, 
            HDCP_Downstream.KeepOff, 
            HDCP_Downstream.FollowSources }; } }
        public HDCP_Downstream HDCPDownstream
        {
            set { SetValue(value, nameof(HDCPDownstream)); }
            get { return (HDCP_Downstream)GetValue(nameof(HDCPDownstream)); }
        }

        [DoNotResetProperty]
        public virtual HDCP_Active HDCPActive
        {
            set
            {
                // The active value is stored first and the status is derived from it afterwards,
                // so one set changes both.
                SetValueNoTrackUndo(value);
                SetHDCPStatusInternal(value);
            }
            get { return (HDCP_Active)GetValue(nameof(HDCPActive)); }
        }

        [DoNotResetProperty]
        public HDCP_Status HDCPStatus
        {
            set { SetValueNoTrackUndo(value); }
            get { return (HDCP_Status)GetValue(nameof(HDCPStatus)); }
        }
        
        /// <summary>
        /// Off maps to None and Active maps to v1_4, so setting HDCPActive to Active leaves
        /// HDCPStatus at v1_4. Any other value leaves the status as it was.
        /// </summary>
        void SetHDCPStatusInternal(HDCP_Active value)
        {
            switch (value)
            {
                case HDCP_Active.Off:
                    HDCPStatus = HDCP_Status.None;
                    break;
                case HDCP_Active.Active:
                    HDCPStatus = HDCP_Status.v1_4;
                    break;
                default:
                    break;
            }
        }
    }
}
