/*
 * Declares the public main window view model, derived from ViewModelBase and holding no state of
 * its own, so any bindable behavior comes only from the base class.
 */
using System.Net.Http;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Data;
using System.Net.Sockets;
using Avalonia.Media;
using TeltaLin.Models.Oper;
using TeltaLin.Models.json;
using System.Text.Json;
using Avalonia.ReactiveUI;
using Avalonia.Controls.Models.TreeDataGrid;
using Avalonia.Controls.Templates;
using ReactiveUI;
using Avalonia.Input;
using Avalonia.Threading;

namespace TeltaLin.ViewModels {
    /// <summary>
    /// Main window view model; the constructor does no work.
    /// </summary>
    public class MainWindowViewModel : ViewModelBase {
        /// <summary>
        /// Being public and parameterless, it can be created directly, including from XAML, which
        /// needs a parameterless constructor to instantiate a type.
        /// </summary>
        public MainWindowViewModel() {
        }
    }
}
