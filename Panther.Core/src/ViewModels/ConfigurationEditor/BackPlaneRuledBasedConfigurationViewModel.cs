/*
 * Chooses the active backplane rule from the highest slot that holds an input card, then
 * recomputes each slot's allowed card categories from every rule that fits that slot.
 * OnCreateRules only seeds CurrentBackPlaneRule with the first rule, so BackPlaneRules must be
 * filled before it runs. OnApplyRules reselects the rule and rewrites AllowedCardCategories on
 * every slot each time it is called.
 */
using Panther.Core.Configurations;
using Panther.Core.Model;
using Panther.Core.Model.ProductCode;
using System.Collections.Generic;
using System.Linq;

namespace Panther.Core.ViewModels.ConfigurationEditor
{
    public abstract class BackPlaneRuledBasedConfigurationViewModel : RuledBasedConfigurationViewModel
    {
        public List<BackPlaneRule> BackPlaneRules { get; set; } = new List<BackPlaneRule>();
        private BackPlaneRule _currentBackPlaneRule;
        public BackPlaneRule CurrentBackPlaneRule
        {
            get { return _currentBackPlaneRule; }
            set
            {
                _currentBackPlaneRule = value;
                RaisePropertyChanged(nameof(CurrentBackPlaneRule));
            }
        }

        protected override VWPConfigurationExport OnCreateConfigurationExport()
        {
            return new VWPConfigurationExport(ProductCode, Name, Configuration.Name, null, null);
        }

        protected override void OnCreateRules()
        {
            // First throws when BackPlaneRules is empty, because it has no default value.
            CurrentBackPlaneRule = BackPlaneRules.First();
        }
        protected override void OnApplyRules()
        {
            // Takes the last input-card slot in collection order. With no input cards the number
            // falls back to 0, and every rule with a non-negative AllowedInputs then fits.
            var highestInputCardSlot = SlotViewModelsWithRules.LastOrDefault(s => s.Card is InputCard);
            var highestInputSlotNumber = highestInputCardSlot?.Number ?? 0;
            // The first rule whose AllowedInputs reaches the highest input slot wins, and the last
            // rule is the fallback. Example: with limits 4 and 8 and input slot 6, the rule for 8
            // is chosen; with input slot 10, no rule fits and the last rule is used.
            CurrentBackPlaneRule = BackPlaneRules.Where(r => highestInputSlotNumber <= r.AllowedInputs).DefaultIfEmpty(BackPlaneRules.Last()).First();
            // This query is deferred, so it is evaluated again for every slot in the inner loop.
            var rulesThatApply = BackPlaneRules.Where(r => highestInputSlotNumber <= r.AllowedInputs).DefaultIfEmpty(BackPlaneRules.Last());

            // Max throws when SlotViewModelsWithRules is empty.
            var highestSlotWithSetting = SlotViewModelsWithRules.Max(s => s.Number);
            foreach (var card in SlotViewModelsWithRules)
            {
                // Each slot starts from None, and each fitting rule may change the value through
                // the ref parameter.
                AllowedCardCategory allowedCards = AllowedCardCategory.None;
                foreach (var rule in rulesThatApply)
                {
                    rule.ApplyRule(ref allowedCards, highestSlotWithSetting, card.Number);
                }

                card.AllowedCardCategories = allowedCards;
            }
        }
    }
}
