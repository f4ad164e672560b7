using System.Linq;
using Panther.Core.Configurations;
using Panther.Core.Extensions;
using Panther.Core.Model;

namespace Panther.Core.ViewModels.ConfigurationEditor
{
  /// <summary>
  /// Configuration VWP1S6 rulebase
  /// </summary>
  public class VWP1S6ViewModel : BackPlaneRuledBasedConfigurationViewModel
  {
    /// <summary>
    /// Do steps after all rules have been processed and items added to the ViewModel
    /// </summary>
    protected override void OnAfterPopulateViewModels()
    {
      // remove any non-supporting cards
      SlotViewModels.ForEach(s => s.SupportedCards.RemoveAll(c => !(c is IVWP1S6SupportCard)));
    }

    /// <summary>
    /// Create the rules
    /// </summary>
    protected override void OnCreateRules()
    {
      // Limits for this model: 6 inputs and 5 outputs, with at most 12 channels each way.
      BackPlaneRules.Add(new BackPlaneRule
      {
        AllowedInputs = 6,
        AllowedOutputs = 5,
        MaximumInputChannels = 12,
        MaximumOutputChannels = 12
      });

      // default config contribs
      if (IsNewConfig)
      {
        // Only new configurations get slot 6 locked to an input card; First throws if the slot is
        // absent.
        var rule = SlotViewModels.First(s => s.Number == 6);
        rule.ExcludedFromRules = true;
        rule.AllowedCardCategories = AllowedCardCategory.Input;
        // Unlike the output slots, this card is picked from the existing list, so First throws if
        // no DVIU2 input card is offered.
        var card = rule.SupportedCards.Where(c => c is DVIU2InputCard).First();
        rule.SupportedCards.Clear();
        rule.SupportedCards.Add(card);
        rule.Card = card;
      }
    }
  }
}
