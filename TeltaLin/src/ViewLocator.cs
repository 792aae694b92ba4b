/*
 * Finds a view for a view model by renaming its type and creating it through reflection.
 */
using System;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using TeltaLin.ViewModels;

namespace TeltaLin
{
    public class ViewLocator : IDataTemplate
    {
        public Control? Build(object? data)
        {
            // Replaces every occurrence, namespace included: TeltaLin.ViewModels.MainViewModel
            // becomes TeltaLin.Views.MainView.
            var name = data!.GetType().FullName!.Replace("ViewModel", "View");
            var type = Type.GetType(name);

            if (type != null)
            {
                // The view type needs a public parameterless constructor.
                return (Control)Activator.CreateInstance(type)!;
            }

            return new TextBlock { Text = "Not Found: " + name };
        }

        public bool Match(object? data)
        {
            return data is ViewModelBase;
        }
    }
}
