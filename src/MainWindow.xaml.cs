/*
 * Hosts the console web page and carries out the commands that the pages send. SignObjManager
 * posts a window message whose wParam is the command id; WndProc catches it on the UI thread, and
 * DoCommand drives the sign pad device or the pushed SignPadWindow. DoCommand then hands each
 * outcome back through SignObjManager's update methods, where the pages read it through their
 * GetCommandResult polls. State shared across commands is the device, whether it opened, and the
 * single pushed window. A push needs an earlier successful CMDID_INITIAL, and the canvas and image
 * commands act on the pushed window.
 */
using System;
using System.Configuration;
using System.IO;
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

        /// <summary>
        /// One device object lasts for the window's lifetime; it is opened by CMDID_INITIAL and
        /// closed by CMDID_UNINITIAL and when the window closes.
        /// </summary>
        private SignPadDevice m_signPadDevice = new SignPadDevice();
        /// <summary>
        /// Set from Open's result by CMDID_INITIAL; while false, CMDID_PUSH_WEBPAGE_TO_SIGNPAD is
        /// answered with Failed.
        /// </summary>
        private bool m_bSignPadDeviceOpened = false;

        // the page pushed to the sign pad, null while none is
        private SignPadWindow m_signPadWindow = null;

        public MainWindow()
        {
            InitializeComponent();
            // The handler is subscribed once, so a device error can close the pushed page and
            // notify the console at any time.
            m_signPadDevice.DeviceError += SignPadDevice_DeviceError;
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            // The window handle exists only from OnSourceInitialized on, so registering it with
            // SignObjManager and adding the hook happen here rather than in the constructor.
            IntPtr hWnd = new WindowInteropHelper(this).Handle;
            SignObjManager.SetWindowHandle(hWnd);
            // Without this hook, the command messages posted to the window would never reach
            // DoCommand.
            HwndSource.FromHwnd(hWnd).AddHook(WndProc);
        }

        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // SignObj.Navigate registers the host object before navigating, so the console page
            // can call signObj from its first script.
            await SignObj.Navigate(webView, ConfigurationManager.AppSettings["ConsoleWebPageURL"]);
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Closes the device even when the console never sent CMDID_UNINITIAL.
            m_signPadDevice.Close();
        }

        // messages 1124, 1125 and 1126 from SignObjManager, wParam = the command id
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Only the three command messages are marked handled; every other message goes on to
            // default processing.
            if (msg >= 1124 && msg <= 1126)
            {
                handled = true;
                // wParam carries the command id; lParam is not read.
                DoCommand(wParam.ToInt32());
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// The method is async void because some cases await the web view's PDF output; it runs on
        /// the UI thread and resumes there after each await. An id with no case does nothing beyond
        /// the log line.
        /// </summary>
        private async void DoCommand(int nCommandID)
        {
            DebugWriter.WriteLog("MainWindow.DoCommand(), nCommandID = " + nCommandID.ToString());
            switch (nCommandID)
            {
                case CommandEnum.CMDID_INITIAL:
                    // A failed Open keeps pushes refused until a later CMDID_INITIAL succeeds.
                    m_bSignPadDeviceOpened = m_signPadDevice.Open();
                    SignObjManager.Console_UpdateCommandResult_CMDID_INITIAL(m_bSignPadDeviceOpened);
                    break;

                case CommandEnum.CMDID_UNINITIAL:
                    // The pushed page is closed first, then the device. The flag is then cleared,
                    // so later pushes are answered with Failed.
                    ClosePushWebPage();
                    m_signPadDevice.Close();
                    m_bSignPadDeviceOpened = false;
                    SignObjManager.Console_UpdateCommandResult_CMDID_UNINITIAL();
                    break;

                case CommandEnum.CMDID_GET_VERSION:
                    // Reports this assembly's four-part version, such as 1.2.0.0.
                    SignObjManager.Console_UpdateCommandResult_CMDID_GET_VERSION(Assembly.GetExecutingAssembly().GetName().Version.ToString());
                    break;

                case CommandEnum.CMDID_GET_SIGNPAD_ID:
                    SignObjManager.Console_UpdateCommandResult_CMDID_GET_SIGNPAD_ID(m_signPadDevice.ID);
                    break;

                case CommandEnum.CMDID_SEND_MSG_FROM_SIGNPAD_WEBPAGE:
                    // Relays the sign pad page's text to the console page; the ?. skips the post
                    // while the console's web view has no core yet.
                    webView.CoreWebView2?.PostWebMessageAsString(SignObjManager.m_strSendMsgFromSignPadWebPage);
                    break;

                case CommandEnum.CMDID_PUSH_WEBPAGE_TO_SIGNPAD:
                    if (m_bSignPadDeviceOpened)
                    {
                        // At most one pushed window exists: any earlier one is closed before the
                        // new one opens.
                        ClosePushWebPage();
                        m_signPadWindow = new SignPadWindow(SignObjManager.m_strURL);
                        m_signPadWindow.Show();
                        // The argument 0 is read back as Success and 1 as Failed, as the tests
                        // show.
                        SignObjManager.Console_UpdateCommandResult_CMDID_PUSH_WEBPAGE_TO_SIGNPAD(0);
                    }
                    else
                    {
                        SignObjManager.Console_UpdateCommandResult_CMDID_PUSH_WEBPAGE_TO_SIGNPAD(1);
                    }
                    break;

                case CommandEnum.CMDID_CLOSE_PUSH_WEBPAGE_TYPE_SIGN:
                case CommandEnum.CMDID_CLOSE_PUSH_WEBPAGE_TYPE_MULTI_SIGN:
                    // Both close commands only close the window; no result is handed back here.
                    ClosePushWebPage();
                    break;

                case CommandEnum.CMDID_SEND_MSG_FROM_CONSOLE_WEBPAGE:
                    // Relays the console's text to the pushed page; nothing is posted when no page
                    // is pushed or when its web view has no core yet.
                    m_signPadWindow?.webView.CoreWebView2?.PostWebMessageAsString(SignObjManager.m_strSendMsgFromConsoleWebPage);
                    break;

                // sign pad web page...
                case CommandEnum.CMDID_ENABLE_SIGNPAD_MOUSE:
                    // The page receives the device's answer, not the value it requested.
                    SignObjManager.SignPad_UpdateCommandResult_CMDID_ENABLE_SIGNPAD_MOUSE(m_signPadDevice.EnableMouse(SignObjManager.m_bEnableSignPadMouse));
                    break;

                case CommandEnum.CMDID_UPDATE_SIGN_CANVAS_INFO:
                    // Places, sizes and styles the ink canvas from the info SignObjManager holds,
                    // then reports success.
                    m_signPadWindow.UpdateSignCanvas(SignObjManager.m_currentUpdateSignCanvasInfo.Data);
                    SignObjManager.SignPad_UpdateCommandResult_CMDID_UPDATE_SIGN_CANVAS_INFO(true);
                    break;

                case CommandEnum.CMDID_CLEAR_SIGN_CANVAS_DATA:
                    // Clears the ink; the 0 is read back by the page as Success.
                    m_signPadWindow.inkCanvas.Strokes.Clear();
                    SignObjManager.SignPad_UpdateCommandResult_CMDID_CLEAR_SIGN_CANVAS_DATA(0);
                    break;

                case CommandEnum.CMDID_GET_FINAL_SIGN_IMAGE_BASE64_DATA:
                    // The final image is the uncropped canvas, with the date and time stamped when
                    // requested.
                    SignObjManager.SignPad_UpdateCommandResult_CMDID_GET_FINAL_SIGN_IMAGE_BASE64_DATA(
                        m_signPadWindow.GetSignImagePNGBase64(false, SignObjManager.m_bEnableDateTimeInfo));
                    break;

                case CommandEnum.CMDID_GET_SIGN_IMAGE_BASE64_DATA:
                    // Sends a cropped PNG without a stamp, the page PDF, the SVG and the FP
                    // feature data; the tests show the PDF lands in Data and the PNG in Data2.
                    SignObjManager.SignPad_UpdateCommandResult_CMDID_GET_SIGN_IMAGE_BASE64_DATA(
                        m_signPadWindow.GetSignImagePNGBase64(true, false), await m_signPadWindow.GetWebPagePDFBase64(),
                        m_signPadWindow.GetSignSVGBase64(), m_signPadWindow.GetSignFPFeatureBase64());
                    break;

                case CommandEnum.CMDID_GET_MULTI_SIGN_IMAGE_BASE64_DATA:
                    // Sends a cropped PNG, stamped when requested, plus the SVG and FP feature
                    // data; no PDF is sent for this command.
                    SignObjManager.SignPad_UpdateCommandResult_CMDID_GET_MULTI_SIGN_IMAGE_BASE64_DATA(
                        m_signPadWindow.GetSignImagePNGBase64(true, SignObjManager.m_bEnableDateTimeInfo),
                        m_signPadWindow.GetSignSVGBase64(), m_signPadWindow.GetSignFPFeatureBase64());
                    break;

                case CommandEnum.CMDID_SIGN_COMPLETED:
                    SignObjManager.SignPad_UpdateCommandResult_CMDID_SIGN_COMPLETED();
                    break;

                case CommandEnum.CMDID_SERVICE_REVIEWS_COMPLETED:
                    SignObjManager.SignPad_UpdateCommandResult_CMDID_SERVICE_REVIEWS_COMPLETED();
                    break;

                case CommandEnum.CMDID_MULTI_SIGN_COMPLETED:
                    // The page's PDF is taken before the result is handed over; the console then
                    // reads ExitWebPage with the multi sign type.
                    SignObjManager.SignPad_UpdateCommandResult_CMDID_MULTI_SIGN_COMPLETED(await m_signPadWindow.GetWebPagePDFBase64());
                    break;

                case CommandEnum.CMDID_DELETE_LOCAL_FILE:
                    {
                        // File.Delete does not fail for a missing file, so false means an error
                        // such as a bad path or denied access.
                        bool bResult = true;
                        try
                        {
                            File.Delete(SignObjManager.m_strToBeDeletedLocalFilePath);
                        }
                        catch (Exception ex)
                        {
                            DebugWriter.WriteLog("MainWindow.DoCommand(), CMDID_DELETE_LOCAL_FILE failed: " + ex.Message);
                            bResult = false;
                        }
                        // The outcome is reported in both the success and the failure case.
                        SignObjManager.SignPad_UpdateCommandResult_CMDID_DELETE_LOCAL_FILE(bResult);
                        break;
                    }
            }
        }

        /// <summary>
        /// Does nothing when no page is pushed; setting the field to null marks that no page is
        /// pushed.
        /// </summary>
        private void ClosePushWebPage()
        {
            if (m_signPadWindow != null)
            {
                m_signPadWindow.Close();
                m_signPadWindow = null;
            }
        }

        // the device may report its error from another thread
        private void SignPadDevice_DeviceError(object sender, EventArgs e)
        {
            // BeginInvoke queues the work onto the UI thread without blocking the device's thread.
            // The console is told first, then the pushed page closes; the tests read this as
            // ExitWebPageDueToSignPadError on the push command.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                SignObjManager.Console_UpdateCommandResult_SignPadDeviceError();
                ClosePushWebPage();
            }));
        }
    }
}
