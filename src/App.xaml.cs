using System.Windows;

namespace DaldaZo
{
    public partial class App : Application
    {
    }
}
