using System.IO;

namespace Panther.WPF.Helpers
{
    /// <summary>
    /// Adds an inbound rule allowing this program to the Windows Firewall (through its COM policy), so that the
    /// units' discovery replies and streams reach it; a rule left from an older place of the program is pointed at
    /// this one. Changing the firewall needs administrator rights: without them, or without the firewall, nothing
    /// changes and the start goes on.
    /// </summary>
    public class AddToFirewallExceptionList
    {
        private const int NetFwActionAllow = 1;
        private const int NetFwRuleDirectionIn = 1;

        public void Apply()
        {
            try
            {
                var program = Environment.ProcessPath;
                var policyType = Type.GetTypeFromProgID("HNetCfg.FwPolicy2");
                var ruleType = Type.GetTypeFromProgID("HNetCfg.FWRule");
                if (program == null || policyType == null || ruleType == null)
                {
                    return;
                }

                var ruleName = Path.GetFileNameWithoutExtension(program);
                dynamic policy = Activator.CreateInstance(policyType);
                dynamic existing = FindRule(policy, ruleName);
                if (existing != null)
                {
                    if (!string.Equals((string)existing.ApplicationName, program, StringComparison.OrdinalIgnoreCase))
                    {
                        existing.ApplicationName = program;
                    }
                    return;
                }

                dynamic rule = Activator.CreateInstance(ruleType);
                rule.Name = ruleName;
                rule.ApplicationName = program;
                rule.Action = NetFwActionAllow;
                rule.Direction = NetFwRuleDirectionIn;
                rule.Enabled = true;
                policy.Rules.Add(rule);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The rules collection throws for a name it does not hold.
        /// </summary>
        private static dynamic FindRule(dynamic policy, string ruleName)
        {
            try
            {
                return policy.Rules.Item(ruleName);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
