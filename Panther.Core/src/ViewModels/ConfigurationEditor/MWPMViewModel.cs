/*
 * Reuses the MWP configuration editor rules unchanged and adds no members.
 */
using Panther.Core.Configurations;
using Panther.Core.Extensions;
using Panther.Core.Model;

namespace Panther.Core.ViewModels.ConfigurationEditor
{
  public class MWPMViewModel : MWPViewModel
  {
  }
}
