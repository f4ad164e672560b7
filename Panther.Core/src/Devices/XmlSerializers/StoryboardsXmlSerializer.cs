/*
 * Writes and reads the configuration's storyboards under a single prefixed Storyboards element.
 * Each storyboard is serialised or deserialised on its own thread-pool task against a detached
 * element. Results are attached to the shared XML node or collection only after Task.WhenAll
 * finishes, so no two tasks modify one XElement or list at once. OnDeserialise offers the same
 * load sequentially. Both load paths reset each storyboard's Hash and NameHash to 0 after reading.
 */
using System.Diagnostics;
using System.Xml.Linq;
using Panther.Core.Model;
using Panther.Core.Services;

namespace Panther.Core.Devices.XmlSerializers
{
    public class StoryboardsXmlSerializer : XmlSerializerBase
    {
        /// <summary>
        /// Public mutable fields. Changing StoryboardsNodeName between a save and a load makes the
        /// load miss the element.
        /// </summary>
        public string StoryboardsNodeName = "Storyboards";
        public string StoryboardNodeName = "Storyboard";

        public override int SerialiseOrder => 1300;
        public override int DeserialiseOrder => 1300;

        protected override async Task OnSerialiseAsync(XElement xParent)
        {
            var stopwatch = new Stopwatch();
            stopwatch.Start();

            var xStoryboards = xParent.CreateAndAddWithPrefix(StoryboardsNodeName);

            var tasks = new List<Task<XElement>>();
            foreach (var storyboard in this.Configuration.Storyboards)
            {
                tasks.Add(Task.Run(() => DoSave(storyboard)));
            }

            // Task.WhenAll returns results in the order the tasks were added, so storyboards
            // appear in the XML in the same order as in Configuration.Storyboards.
            var sb = await Task.WhenAll(tasks);

            foreach (var node in sb)
            {
                xStoryboards.Add(node);
            }
            
            stopwatch.Stop();
        }

        /// <summary>
        /// Runs on a thread-pool thread. It builds an element that is not yet parented, so writing
        /// into it does not touch the shared tree.
        /// </summary>
        private XElement DoSave(Storyboard storyboard)
        {
            var xStoryboard = new XElement(this.StoryboardNodeName);
            storyboard.Serialise(xStoryboard, this.SerializerManager);
            return xStoryboard;
        }

        protected override async Task OnDeserialiseAsync(XElement xParent)
        {
            var stopwatch = new Stopwatch();
            stopwatch.Start();
            var storyboards = new List<Task<Storyboard>>();

            // Every child element is read regardless of its name. A missing Storyboards element
            // makes ElementWithPrefix return null, and Elements() then throws.
            foreach (var xStoryboard in (xParent.ElementWithPrefix(StoryboardsNodeName).Elements()))
            {
                storyboards.Add(Task.Run(() => DoLoad(xStoryboard)));
            }
            var result = await Task.WhenAll(storyboards);
            foreach (var storyboard in result)
            {
                // Appended after the existing entries; the collection is not cleared first, so
                // loading twice duplicates storyboards.
                this.Configuration.Storyboards.Add(storyboard);
            }
            stopwatch.Stop();
        }


        /// <summary>
        /// Synchronous equivalent of OnDeserialiseAsync. It loads one storyboard at a time and
        /// carries the same null-element behaviour.
        /// </summary>
        public void OnDeserialise(XElement xParent)
        {
            var stopwatch = new Stopwatch();
            stopwatch.Start();

            foreach (var xStoryboard in (xParent.ElementWithPrefix(StoryboardsNodeName).Elements()))
            {
                var item = DoLoad(xStoryboard);
                this.Configuration.Storyboards.Add(item);
            }
            stopwatch.Stop();
        }

        private Storyboard DoLoad(XElement xStoryboard)
        {
            // Created with id 0. Any real id comes from the XML during Deserialise.
            var storyboard = this.Configuration.ModelBuilder.Create<Storyboard>(new { configuration = this.Configuration, id = 0 });
            storyboard.Deserialise(xStoryboard, this.SerializerManager, this.Configuration);
            storyboard.Hash = 0;
            storyboard.NameHash = 0;
            return storyboard;
        }

    }
}
