/*
 * The horizontal guide line type. Its id string serves as the factory key, as DisplayType and as
 * the GuideLineType stored when GuideLine.Create runs; orientation stays the base class's
 * Horizontal.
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
    public class HorizontalGuideLine : GuideLine
    {
        /// <summary>
        /// Changing this text changes the GuideLineType value stored for new lines, as well as the
        /// factory key.
        /// </summary>
        public const string MarkerTypeID = "HorizontalGuideLine";

        //PubApi
        public HorizontalGuideLine()
        {
        }

        public override string DisplayType { get { return MarkerTypeID; } }

        protected override string GetGuideLineType()
        {
            return MarkerTypeID;
        }
    }
}
