/*
 * Deriving from ReactiveUI's ReactiveObject gives every subclass property change notification.
 */
using ReactiveUI;

namespace TeltaLin.ViewModels {
    public class ViewModelBase : ReactiveObject {
    }
}
