using System.Linq;
using Panther.Core.Configurations;
using Panther.Core.Extensions;
using Panther.Core.Model;

namespace Panther.Core.ViewModels.ConfigurationEditor
{
  /// <summary>
  /// Configuration VWP1S4 rulebase
  /// </summary>
  public class VWP1S4ViewModel : BackPlaneRuledBasedConfigurationViewModel
  {
    /// <summary>
    /// Do steps after all rules have been processed and items added to the ViewModel
    /// </summary>
    protected override void OnAfterPopulateViewModels()
    {
      // remove any non-supporting cards
      SlotViewModels.ForEach(s => s.SupportedCards.RemoveAll(c => !(c is IVWP1S4SupportCard)));
    }

    /// <summary>
    /// Create the rules
    /// </summary>
    protected override void OnCreateRules()
    {
      // Limits for this model: 3 inputs and 3 outputs, with at most 6 channels each way.
      BackPlaneRules.Add(new BackPlaneRule
      {
        AllowedInputs = 3,
        AllowedOutputs = 3,
        MaximumInputChannels = 6,
        MaximumOutputChannels = 6
      });
      // default config contribs
      if (IsNewConfig)
      {
        // Only new configurations get slot 4 fixed to an output card; First throws if that slot is
        // absent.
        var rule = SlotViewModels.First(s => s.Number == 4);
        rule.ExcludedFromRules = true;
        rule.AllowedCardCategories = AllowedCardCategory.Output;
        // The card is built here instead of chosen from SupportedCards, so it is present even if
        // filtering would drop it.
        var card = Configuration.ModelBuilder.Create<SPDIF1OutputCard>(new { Configuration, rule.Slot });
        rule.SupportedCards.Clear();
        rule.SupportedCards.Add(card);
        rule.Card = card;
      }
    }
  }
}
