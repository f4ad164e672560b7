/*
 * Keeps a collection of view models in step, index for index, with a collection of models. The
 * constructor generates a view model for each model already present and then subscribes to the
 * source's change events. From then on, Source_CollectionChanged copies every add, remove,
 * replace, move and reset at the same positions. Sync edits only the source, so the view models
 * change only through that handler. Dispose just unsubscribes and leaves the view models already
 * held as they are.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Panther.Core.MVVM
{
    /// <summary>
    /// A collection of view models that follows a collection of models: the generator makes the
    /// view model of each model added, and the view model of a removed model is removed and
    /// disposed. Dispose stops the following.
    /// </summary>
    public class ObservableViewModelCollection<TViewModel, TModel> : ObservableCollection<TViewModel>, IDisposable
    {
        private readonly ObservableCollection<TModel> _source;
        private readonly Func<TModel, TViewModel> _generator;

        public ObservableViewModelCollection(ObservableCollection<TModel> collection, Func<TModel, TViewModel> generator)
        {
            _source = collection;
            _generator = generator;

            foreach (var model in collection)
            {
                Add(generator(model));
            }

            _source.CollectionChanged += Source_CollectionChanged;
        }

        /// <summary>
        /// Brings the followed models in line with the given ones; the view models follow.
        /// </summary>
        public void Sync(IList<TModel> models)
        {
            // Walks backwards so that RemoveAt does not shift the items still to be visited. For
            // example, source [A,B,C] with models [C,A] removes B and leaves [A,C].
            for (var i = _source.Count - 1; i >= 0; i--)
            {
                if (!models.Contains(_source[i]))
                    _source.RemoveAt(i);
            }

            // After the removal pass every source item is also in models, so items 0..i-1 already
            // match and i stays inside the source. In the example, C is found at 1 and Move(1,0)
            // gives [C,A].
            for (var i = 0; i < models.Count; i++)
            {
                var index = _source.IndexOf(models[i]);
                if (index < 0)
                    _source.Insert(i, models[i]);
                else if (index != i)
                    _source.Move(index, i);
            }
        }

        public void Dispose()
        {
            _source.CollectionChanged -= Source_CollectionChanged;
        }

        private void Source_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    for (var i = 0; i < e.NewItems.Count; i++)
                    {
                        // Adding at NewStartingIndex plus the offset keeps a multi-item add in the
                        // same order as the source.
                        Insert(e.NewStartingIndex + i, _generator((TModel)e.NewItems[i]));
                    }
                    break;

                case NotifyCollectionChangedAction.Remove:
                    for (var i = 0; i < e.OldItems.Count; i++)
                    {
                        // Each removal shifts the next old item down into the same index, so the
                        // index stays fixed.
                        RemoveAndDispose(e.OldStartingIndex);
                    }
                    break;

                case NotifyCollectionChangedAction.Replace:
                    // ObservableCollection raises Replace for one item at a time, through its
                    // indexer, so only the first item is read.
                    RemoveAndDispose(e.OldStartingIndex);
                    Insert(e.NewStartingIndex, _generator((TModel)e.NewItems[0]));
                    break;

                case NotifyCollectionChangedAction.Move:
                    Move(e.OldStartingIndex, e.NewStartingIndex);
                    break;

                case NotifyCollectionChangedAction.Reset:
                    // Removing from the end disposes every old view model before the list is
                    // rebuilt from the source.
                    while (Count > 0)
                    {
                        RemoveAndDispose(Count - 1);
                    }

                    foreach (var model in _source)
                    {
                        Add(_generator(model));
                    }
                    break;
            }
        }

        private void RemoveAndDispose(int index)
        {
            var viewModel = this[index];
            // The item is taken out before it is disposed, so listeners never see a disposed view
            // model inside the collection.
            RemoveAt(index);
            (viewModel as IDisposable)?.Dispose();
        }
    }
}
