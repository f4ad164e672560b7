using System.Linq;
using Panther.Core.Configurations;
using Panther.Core.Extensions;
using Panther.Core.Model;

namespace Panther.Core.ViewModels.ConfigurationEditor
{
  /// <summary>
  /// Configuration MWP rulebase
  /// </summary>
  public class MWPViewModel : BackPlaneRuledBasedConfigurationViewModel
  {
    /// <summary>
    /// Appends the operating mode so configurations of the same model can be told apart by name.
    /// </summary>
    public override string Name => $"{base.Name} {Configuration?.SystemSettings?.OperatingMode}";

    /// <summary>
    /// Do steps after all rules have been processed and items added to the ViewModel
    /// </summary>
    protected override void OnAfterPopulateViewModels()
    {
      // remove any non-supporting cards
      SlotViewModels.ForEach(s => s.SupportedCards.RemoveAll(c => !(c is IMWPSupportCard)));
    }

    /// <summary>
    /// Create the rules
    /// </summary>
    protected override void OnCreateRules()
    {
      // Single backplane limit for this model: 2 inputs and 1 output, with at most 4 input and 2
      // output channels.
      BackPlaneRules.Add(new BackPlaneRule
      {
        AllowedInputs = 2,
        AllowedOutputs = 1,
        MaximumInputChannels = 4,
        MaximumOutputChannels = 2
      });

      // default config contribs
      if (IsNewConfig)
      {
        // Only new configurations get slot 4 preset; First throws if that slot is absent.
        var rule = SlotViewModels.First(s => s.Number == 4);
        // The slot is taken out of rule checking so the fixed output card does not count against
        // the limits above.
        rule.ExcludedFromRules = true;
        rule.AllowedCardCategories = AllowedCardCategory.Output;
        var card = Configuration.ModelBuilder.Create<SPDIF1OutputCard>(new { Configuration, rule.Slot });
        // Supported cards are cut down to the single created card so the slot offers no other
        // choice.
        rule.SupportedCards.Clear();
        rule.SupportedCards.Add(card);
        rule.Card = card;
      }
    }
  }
}
