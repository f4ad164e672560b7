using Panther.Core.Model;

namespace Panther.Core.Model.FrontPanels
{
    public class VPFrontPanelDisplay : DeviceModel
    {
    }
}
