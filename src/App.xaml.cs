using System.Windows;

namespace yama_kaldir
{
    public partial class App : Application
    {
    }
}
