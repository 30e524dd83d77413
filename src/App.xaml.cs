using System.Windows;

namespace Install_1400;

/// <summary>
/// Interaction logic for App.xaml
/// </summary>
public partial class App : Application
{
}
