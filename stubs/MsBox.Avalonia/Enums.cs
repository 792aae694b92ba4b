// Stand-in for MessageBox.Avalonia (not served by any registry here): the enums the programs name.
namespace MsBox.Avalonia.Enums;

public enum ButtonEnum { Ok, YesNo, OkCancel, YesNoCancel }

public enum Icon { None, Info, Question, Warning, Error, Stop }

public enum ButtonResult { None, Ok, Yes, No, Cancel }
