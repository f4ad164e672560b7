/*
 * Holds the storyboard collection, takes a storyboard asynchronously, raises property change
 * notices, and has Initialise and Cleanup calls.
 */
using Panther.Core.Model;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Panther.Core.Providers
{
    public interface IPresetProvider : System.ComponentModel.INotifyPropertyChanged
    {
        ObservableCollection<Storyboard> Storyboards { get; }
        Task TakeStoryboard(Storyboard storyboard);
        void Initialise();
        void Cleanup();
    }
}
