/*
 * Maps a guide line type id to the matching subclass built by the given model builder. Ids are
 * matched exactly and case-sensitively; any other id, including null, returns null.
 */
using Panther.Core.Devices;
using System;

namespace Panther.Core.Model
{
    public class GuideLineFactory
    {
        public GuideLine Create(IModelBuilder modelBuilder, String id, Object initObject = null)
        {
            switch (id)
            {
                case HorizontalGuideLine.MarkerTypeID:
                    return modelBuilder.Create<HorizontalGuideLine>(initObject);

                case VerticalGuideLine.MarkerTypeID:
                    return modelBuilder.Create<VerticalGuideLine>(initObject);

                default:
                    return null;
            }
        }
    }
}
