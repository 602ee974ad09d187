using System;
using System.Runtime.InteropServices;
using System.Windows;

namespace DaldaZo
{
    public partial class MainWindow : Window
    {
        [DllImport("user32.dll")]
        public static extern bool PostMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
