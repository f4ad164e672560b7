/*
 * Defines one abstract message that holds a queue item and an insert index, plus four concrete
 * subclasses that add nothing but their type. The MvvmCross messenger routes messages by their
 * type, so each subclass reaches only its own subscribers. The same payload can therefore go to
 * four separate handlers.
 */
using Panther.Core.Model.Playlists;
using MvvmCross.Plugin.Messenger;

namespace Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels
{
    public abstract class Encoder100AddMessage : MvxMessage
	{
        public IActiveQueueItem Item { get; protected set; }
		/// <summary>
		/// This is set only in the constructor. The four subclasses pass -1 unless the caller
		/// supplies an index.
		/// </summary>
		public int InsertIndex { get; private set; }

        public Encoder100AddMessage(object sender, IActiveQueueItem item, int insertIndex)
            : base(sender)
		{
			Item = item;
			InsertIndex = insertIndex;
		}
	}

    public class  Encoder100MulticastAddToQueueMessage : Encoder100AddMessage
    {
        /// <summary>
        /// The default of -1 is the only value that the subclasses fill in themselves.
        /// </summary>
        public Encoder100MulticastAddToQueueMessage(object sender, IActiveQueueItem item, int insertIndex = -1)
            : base(sender, item, insertIndex)
		{
		}
    }

    public class Encoder100MulticastAddToPlaylistMessage : Encoder100AddMessage
    {
        public Encoder100MulticastAddToPlaylistMessage(object sender, IActiveQueueItem item, int insertIndex = -1)
            : base(sender, item, insertIndex)
        {
        }
    }

    public class Encoder100UnicastAddToQueueMessage : Encoder100AddMessage
    {
        public Encoder100UnicastAddToQueueMessage(object sender, IActiveQueueItem item, int insertIndex = -1)
            : base(sender, item, insertIndex)
        {
        }
    }

    public class Encoder100UnicastAddToPlaylistMessage : Encoder100AddMessage
    {
        public Encoder100UnicastAddToPlaylistMessage(object sender, IActiveQueueItem item, int insertIndex = -1)
            : base(sender, item, insertIndex)
        {
        }
    }
}
