/*
 * Model base that gives each playlist content provider a display name and an input connector.
 */
using Panther.Core.Model;
using Panther.Core.MVVM;

namespace Panther.Core.Devices.Playlists.ContentProviders;

public abstract class ContentProviderBase : MvxModel 
{

    public string Name { get; set; }

    public Media4KInputConnector Channel { get; set; }

}
