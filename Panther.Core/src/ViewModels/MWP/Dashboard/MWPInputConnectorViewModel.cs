/*
 * Pairs an input connector with its display number, set either through the properties or in one
 * Create call.
 */
namespace Panther.Core.ViewModels.MWP.Dashboard
{
    public class MWPInputConnectorViewModel : BaseViewModel
    {
        public Model.InputConnector Input { get; set; }
        public int Number { get; set; }

        public void Create(Model.InputConnector input, int number)
        {
            Input = input;
            Number = number;
        }
    }
}
