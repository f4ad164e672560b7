/*
 * The vertical guide line type. Its id string serves as the factory key, as DisplayType and as the
 * GuideLineType stored when GuideLine.Create runs.
 */
using Panther.Core.Devices;
using Panther.Core.Devices.CustomTypeConverters;
using Panther.Core.ViewModels;
using System.Xml.Serialization;

//PubApi InheritedPubApiFrom=Panther.Core.IDevice
namespace Panther.Core.Model
{
    //PubApi
    //PubApi Folder=GuideLine
    public class VerticalGuideLine : GuideLine
    {
        public const string MarkerTypeID = "VerticalGuideLine";

        //PubApi
        public VerticalGuideLine()
        {
        }

        //PubApi Hidden==
        public override LineOrientation LineOrientation
        {
            // Overrides the base default of Horizontal; the horizontal guide line type keeps that
            // default.
            get { return LineOrientation.Vertical; }
        }

        public override string DisplayType { get { return MarkerTypeID; } }

        protected override string GetGuideLineType()
        {
            return MarkerTypeID;
        }
    }
}
