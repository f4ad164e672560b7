/*
 * Raises MvvmCross property-change notifications using args from PropertyChangedEventArgsCache,
 * defaulting to the caller's member name, or one notification per given name in order.
 */
using MvvmCross.ViewModels;

namespace Panther.Core.MVVM
{
    public class ObservableObject : MvxNotifyPropertyChanged
    {
        public void RaisePropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string whichProperty = "")
        {
            RaisePropertyChanged(PropertyChangedEventArgsCache.GetOrCreate(whichProperty));
        }

        public void RaisePropertyChanged(params string[] whichProperties)
        {
            foreach (var prop in whichProperties)
            {
                // A single string binds to the string overload, not back to this params one.
                RaisePropertyChanged(prop);
            }
        }
    }
}
