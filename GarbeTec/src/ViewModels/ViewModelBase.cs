/*
 * Shared base deriving from ReactiveObject, which gives view models ReactiveUI property-change
 * notification.
 */
using ReactiveUI;

namespace GarbeTec.ViewModels
{
    public class ViewModelBase : ReactiveObject
    {
    }
}
