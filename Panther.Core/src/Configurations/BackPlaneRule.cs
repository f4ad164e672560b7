/*
 * Marks which card categories a slot may take. The first AllowedInputs slot numbers allow Input
 * and the last AllowedOutputs allow Output, so one slot can get both. Flags are only OR'd into the
 * caller's value, never cleared.
 */
using System.Diagnostics;
using Panther.Core.Model;

namespace Panther.Core.Configurations
{
    [DebuggerDisplay("{AllowedInputs} {AllowedOutputs}")]
    public class BackPlaneRule
    {
        public int AllowedInputs { get; set; }
        public int AllowedOutputs { get; set; }
        public int MaximumInputChannels { get; set; }
        public int MaximumOutputChannels { get; set; }

        public void ApplyRule(ref AllowedCardCategory allowed, int maxSlotNumber, int slotNumber)
        {
            if (slotNumber <= AllowedInputs)
            {
                allowed |= AllowedCardCategory.Input;
            }

            // With maxSlotNumber 10 and AllowedOutputs 2 this is 9, so slots 9 and 10 get Output;
            // with AllowedOutputs 0 it is 11 and no slot does.
            int firstOutputSlot = maxSlotNumber - AllowedOutputs + 1;
            if (slotNumber >= firstOutputSlot)
            {
                allowed |= AllowedCardCategory.Output;
            }
        }
    }
}
