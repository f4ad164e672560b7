using System.Collections.Generic;
using System.Linq;
using Panther.Core.Model;

namespace Panther.Core.Devices.Events
{
    // preset take
    public class PresetEvents : EventBase
    {
        public const string CategoryID = "PRESET";

        public PresetEvents() : base(CategoryID)
        {

        }

        /// <summary>
        /// data[0] is the storyboard number. The canvas shows it as current before the take is
        /// announced, as a take made offline does.
        /// </summary>
        public bool PRESET_TAKE(IList<string> data)
        {
            var number = int.Parse(data[0]);
            var storyboard = GetStoryboard(number);

            Messenger.Publish(new StbdCurrentChangedMessage(this, storyboard?.Canvas, number));
            Messenger.Publish(new PresetTakeMessage(this, number, storyboard?.Name, storyboard?.Canvas?.Number ?? 0));

            return true;
        }

        public bool PRESET_COMPLETE(IList<string> data)
        {
            var number = int.Parse(data[0]);
            var storyboard = GetStoryboard(number);

            Messenger.Publish(new PresetCompleteMessage(this, number, storyboard?.Name, storyboard?.Canvas?.Number ?? 0));

            return true;
        }

        private Storyboard GetStoryboard(int number)
        {
            return Device.Configuration?.Storyboards.FirstOrDefault(s => s.Number == number);
        }
    }
}
