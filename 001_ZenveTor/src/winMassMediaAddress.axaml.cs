using Avalonia.Controls;

namespace ZenveTor;

public partial class winMassMediaAddress : Window
{
    public winMassMediaAddress()
    {
        // The argument loads the markup, which declares no content yet.
        InitializeComponent(true);
    }
}
