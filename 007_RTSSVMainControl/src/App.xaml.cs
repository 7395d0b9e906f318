using System.Windows;

namespace RTSSV_Main_Control;

/// <summary>
/// Interaction logic for App.xaml
/// </summary>
public partial class App : Application
{
}
