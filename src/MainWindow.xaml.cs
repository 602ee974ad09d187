using System;
using System.Configuration;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using DaldaZo.Class;

namespace DaldaZo
{
    public partial class MainWindow : Window
    {
        [DllImport("user32.dll")]
        public static extern bool PostMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        private SignPadDevice m_signPadDevice = new SignPadDevice();

        public MainWindow()
        {
            InitializeComponent();
            m_signPadDevice.DeviceError += SignPadDevice_DeviceError;
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            IntPtr hWnd = new WindowInteropHelper(this).Handle;
            SignObjManager.SetWindowHandle(hWnd);
            HwndSource.FromHwnd(hWnd).AddHook(WndProc);
        }

        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {
            await SignObj.Navigate(webView, ConfigurationManager.AppSettings["ConsoleWebPageURL"]);
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            m_signPadDevice.Close();
        }

        // messages 1124, 1125 and 1126 from SignObjManager, wParam = the command id
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg >= 1124 && msg <= 1126)
            {
                handled = true;
                DoCommand(wParam.ToInt32());
            }
            return IntPtr.Zero;
        }

        private void DoCommand(int nCommandID)
        {
            DebugWriter.WriteLog("MainWindow.DoCommand(), nCommandID = " + nCommandID.ToString());
            switch (nCommandID)
            {
                case CommandEnum.CMDID_INITIAL:
                    SignObjManager.Console_UpdateCommandResult_CMDID_INITIAL(m_signPadDevice.Open());
                    break;

                case CommandEnum.CMDID_UNINITIAL:
                    m_signPadDevice.Close();
                    SignObjManager.Console_UpdateCommandResult_CMDID_UNINITIAL();
                    break;

                case CommandEnum.CMDID_GET_VERSION:
                    SignObjManager.Console_UpdateCommandResult_CMDID_GET_VERSION(Assembly.GetExecutingAssembly().GetName().Version.ToString());
                    break;

                case CommandEnum.CMDID_GET_SIGNPAD_ID:
                    SignObjManager.Console_UpdateCommandResult_CMDID_GET_SIGNPAD_ID(m_signPadDevice.ID);
                    break;

                case CommandEnum.CMDID_SEND_MSG_FROM_SIGNPAD_WEBPAGE:
                    webView.CoreWebView2.PostWebMessageAsString(SignObjManager.m_strSendMsgFromSignPadWebPage);
                    break;
            }
        }

        // the device may report its error from another thread
        private void SignPadDevice_DeviceError(object sender, EventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                SignObjManager.Console_UpdateCommandResult_SignPadDeviceError();
            }));
        }
    }
}
