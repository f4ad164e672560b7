/*
 * Declares what a product configuration exposes: a model builder, an editable name, system
 * settings, its slots with all inputs and video inputs, a front panel and a settable product
 * variant, plus LoadingComplete and Close calls.
 */
using Panther.Core.Devices;
using Panther.Core.Devices.Variants;
using Panther.Core.Model;
using Panther.Core.Model.FrontPanels;
using System.Collections.Generic;

namespace Panther.Core.Configurations
{
    /// <summary>
    /// Interface for product configurations.
    /// </summary>
    public interface IConfiguration
    {
        IModelBuilder ModelBuilder { get; }

        string Name { get; set; }

        SystemSettings SystemSettings { get; }

        ObservableNotifiableCollection<Slot> Slots { get; }
        IEnumerable<InputConnector> AllInputs { get; }
        IEnumerable<VideoInputConnector> AllVideoInputs { get; }
        FrontPanel FrontPanel { get; }

        BaseProductVariant Variant { get; set; }

        void LoadingComplete();
        void Close();
    }

}
