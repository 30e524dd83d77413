using System.Windows;

namespace Install_1400;

public partial class App : Application
{
}
