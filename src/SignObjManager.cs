/*
 * Bridges two web pages, a console page and a sign-pad page, to a main window through shared
 * static state and posted window messages. Each page calls its *_Command method with a JSON string
 * holding an integer "Command". That method stores the command's parameters in static fields,
 * resets the matching result field to -1 (pending) and posts a message carrying the command ID to
 * the stored window handle. The window side later reports the outcome through the
 * *_UpdateCommandResult_* methods. Meanwhile the page polls *_GetCommandResult, which serializes a
 * TALVORIAWebSignEvent whose Result reads "Processing" until the result field leaves -1.
 * Completion updates from the sign-pad side also rewrite the console's tracked command, so the
 * console's next poll reports the finished sign session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DaldaZo.Class;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DaldaZo
{
    /// <summary>
    /// Holds only static members, so every field below is one process-wide state shared by both
    /// pages and the window. Nothing in the class keeps the two pages' command streams apart except
    /// the separate last-command fields.
    /// </summary>
    class SignObjManager
        {
        /// <summary>
        /// Target of every PostMessage call. It stays IntPtr.Zero until SetWindowHandle runs, so
        /// the handle must be set before either page sends its first command.
        /// </summary>
        private static IntPtr m_hMainWnd = IntPtr.Zero;
        // driver API level use-----begin!
        // Last Console Command ID, we use this variable to decided which event will POST back to browserconsole host
        private static int m_nLastConsoleCommandID = CommandEnum.COMMANDID_NONE;

        // Last SignPad Command ID
        public static int m_nLastSignPadCommandID = CommandEnum.COMMANDID_NONE;

        // signPad device connected flag (0:signpad device disconnected, 1:signpad device connected, -1:no be set yet)
        private static int m_nSignPadConnected = (int)SignPadConnectedStateEnum.SIGNPAD_CONNECTED_NOBESETYET;

        // push web page type, 1 signature type, 2 final sign PDF type
        public static int m_nPushWebPageType = (int)PushWebPageTypeEnum.UNKNOWN;

        /// <summary>
        /// URL taken from the last push-web-page command, stored beside m_nPushWebPageType for the
        /// window side to read.
        /// </summary>
        public static string m_strURL = String.Empty;

        /// <summary>
        /// Outcome codes for the push-web-page command: -1 pending, 0 failed, 1 pushed, 2 service
        /// review done, 3 sign done, 4 multi-sign done, 5 device error. Console_GetCommandResult
        /// maps each code to a Result string and resets the field to -1 after reporting it. Codes 2
        /// to 5 are written only by sign-pad completion or device-error updates, not by the push
        /// update.
        /// </summary>
        private static int m_nGetPushWebPageToSignPadResult = -1;

        // Get version result: 1 :success, 0:failed, -1: no be set yet
        private static int m_nGetVersionResult = -1;

        /// <summary>
        /// Version text reported in Data on the console poll. It is cleared when a new get-version
        /// command arrives.
        /// </summary>
        private static string m_strVersion = String.Empty;

        // Get sign id result: 1 :success, 0:failed, -1: no be set yet
        private static int m_nGetSignPadIDResult = -1;

        /// <summary>
        /// Sign-pad ID text reported in Data on the console poll. It is cleared when a new get-ID
        /// command arrives.
        /// </summary>
        private static string m_strSignPadID = String.Empty;

        // enable signpad mouse
        public static bool m_bEnableSignPadMouse = false;

        /// <summary>
        /// Score parsed from the service-reviews-completed command. The console poll returns it in
        /// Data2 when the push result is 2.
        /// </summary>
        private static int m_nServiceReviewScore = 0;

        /// <summary>
        /// -1 pending, 0 failed, 1 succeeded. The sign-pad poll resets it to -1 once it has
        /// reported a final answer.
        /// </summary>
        private static int m_nGetEnableSignPadMouseResult = -1;

        /// <summary>
        /// Only ever set to 1 by its update method, so this command never reports "Failed". It
        /// returns to -1 after one "Success" poll.
        /// </summary>
        private static int m_nGetServiceReviewsCompletedResult = -1;

        // update sign canvas ...
        public static _RxUpdateSignCanvasInfo m_currentUpdateSignCanvasInfo = null; // to save the lastest _RxUpdateSignCanvasInfo
        /// <summary>
        /// -1 pending, 0 failed, 1 succeeded, 2 sign data is queued. Value 2 is not reset when the
        /// queue drains, so later polls return "Processing" until more data is queued or a new
        /// result is written.
        /// </summary>
        private static int m_nGetUpdateSignCanvasInfoResult = -1;
        private static object criticalLock = new object();

        /// <summary>
        /// -1 pending, 0 failed, 1 cleared. It is reset to -1 after the sign-pad poll reports 0 or
        /// 1.
        /// </summary>
        private static int m_nGetClearSignCanvasDataResult = -1;

        //get final sign image...
        public static bool m_bEnableCurrentWebPageSavedAsPDFBase64Data = false;
        /// <summary>
        /// Margins default to -1 and are overwritten by both the single and the multi sign-image
        /// commands. They stay public for the window side to read.
        /// </summary>
        public static int m_nCropImageHorizontalMargin = -1;
        public static int m_nCropImageVerticalMargin = -1;
        /// <summary>
        /// Set by two commands: from the optional Data string of the final-image command, or from
        /// EnableDateTimeInfo of the multi sign-image command.
        /// </summary>
        public static bool m_bEnableDateTimeInfo = false;
        /// <summary>
        /// Same -1/0/1 scheme as the other result fields; a successful poll also returns
        /// m_strFinalSignImageBase64Data in Data.
        /// </summary>
        private static int m_nGetFinalSignImageBase64DataResult = -1;
        /// <summary>
        /// Image text returned in Data when the final-image result is 1. It is emptied when the
        /// update reports an empty image.
        /// </summary>
        private static string m_strFinalSignImageBase64Data = string.Empty;

        // get sign image...
        private static int m_nGetSignImageBase64DataResult = -1;
        /// <summary>
        /// These four strings are filled together by the single sign-image update and read by two
        /// pollers: the sign-pad poll in Data..Data4, and the console poll after "sign completed".
        /// The console poll then clears them.
        /// </summary>
        private static string m_strSignImageBase64Data = string.Empty;
        /// <summary>
        /// Shared by the single-sign flow (set in the sign-image update) and the multi-sign flow
        /// (set in the multi-sign-completed update). Whichever update ran last decides what the
        /// console receives in Data2.
        /// </summary>
        private static string m_strPDFBase64Data = string.Empty;
        private static string m_strSignSVGImageBase64Data = string.Empty;
        private static string m_strSignFPFeatureBase64Data = string.Empty;

        // sign completed...
        private static int m_nGetSignCompletedResult = -1;
        /// <summary>
        /// Set by the sign-completed command. Both flags decide whether the console's "ExitWebPage"
        /// event carries the stored image and PDF strings or empty strings. The flags are cleared
        /// after that event is built.
        /// </summary>
        private static bool m_bReturnSignImageBase64Data = false;
        private static bool m_bReturnPDFBase64Data = false;
        /// <summary>
        /// Sign ID from the completion commands. It is echoed in Data6 (single sign) or Data12
        /// (multi sign) when non-empty, then cleared.
        /// </summary>
        private static string m_strReturnSignId = String.Empty;

        // send msg from console webpage...
        public static string m_strSendMsgFromConsoleWebPage = String.Empty;

        // send msg from signpad webpage...
        public static string m_strSendMsgFromSignPadWebPage = String.Empty;

        /// <summary>
        /// FIFO of sign images queued by the string overload of the update-canvas result. Each
        /// sign-pad poll in state 2 dequeues exactly one, so several images queued between polls
        /// are delivered in order over several polls.
        /// </summary>
        private static Queue<string> m_queueNewSignPNGBase64Data = new Queue<string>();

        /// <summary>
        /// Valid multi-sign slot IDs run from 1 to 3. A slot ID maps to list index ID - 1, so slot
        /// 1 is index 0 and slot 3 is index 2.
        /// </summary>
        private const int SAVE_MULTI_SIGN_IMAGE_ID_MIN = 1;
        private const int SAVE_MULTI_SIGN_IMAGE_ID_MAX = 3;

        /// <summary>
        /// 0 means no valid slot; otherwise 1..3, set only by a multi sign-image command that
        /// passed the range check. The multi-sign update and poll index the lists with this value
        /// minus one, so the value must be valid before they run.
        /// </summary>
        private static int m_nSaveMultiSignImageID = 0;

        /// <summary>
        /// Pre-filled with three empty strings so slot indexes 0..2 can be assigned directly. A
        /// capacity alone would leave the list empty, and indexing it would throw.
        /// </summary>
        private static List<string> m_strMultiSignImageBase64DataList = new List<string>(SAVE_MULTI_SIGN_IMAGE_ID_MAX) { string.Empty, string.Empty, string.Empty };

        // get multi sign image...
        private static List<bool> m_bReturnMultiSignImageBase64DataList = new List<bool>(SAVE_MULTI_SIGN_IMAGE_ID_MAX) { false, false, false };
        /// <summary>
        /// Parallel to the image and flag lists: index i of each list belongs to the same
        /// multi-sign slot i + 1.
        /// </summary>
        private static List<string> m_strMultiSignSVGImageBase64DataList = new List<string>(SAVE_MULTI_SIGN_IMAGE_ID_MAX) { string.Empty, string.Empty, string.Empty };
        private static List<string> m_strMultiSignFPFeatureBase64DataList = new List<string>(SAVE_MULTI_SIGN_IMAGE_ID_MAX) { string.Empty, string.Empty, string.Empty };

        // multi sign completed...
        private static int m_nGetMultiSignCompletedResult = -1;
        /// <summary>
        /// -1 pending, 0 failed, 1 stored. On success the sign-pad poll returns the three strings
        /// of the current slot.
        /// </summary>
        private static int m_nGetMultiSignImageBase64DataResult = -1;

        // delete local file....
        public static string m_strToBeDeletedLocalFilePath = String.Empty;
        /// <summary>
        /// -1 pending, 0 failed, 1 deleted. The path to delete is stored in the public field above.
        /// </summary>
        private static int m_nDeleteLocalFileResult = -1;

        /// <summary>
        /// Stores the window that receives all posted command messages. Call it before any
        /// *_Command method.
        /// </summary>
        public static void SetWindowHandle(IntPtr hWnd)
        {
            m_hMainWnd = hWnd;
        }

        /// <summary>
        /// Handles a console-page command and returns false only when the Command ID is not
        /// recognised. No exception is caught here, so malformed JSON or an unreadable Command
        /// value propagates to the caller.
        /// </summary>
        public static bool Console_Command(string jsondata)
        {
            DebugWriter.WriteLog("Console_Command() enter, jsondata = " + jsondata);

            // Stays true for every listed case; only the default branch clears it.
            bool bRet = true;

            // Selects message 1125 instead of 1124 for the commands that set it below.
            bool bPostMessage = false;

            //Convert from type string to type JObject:
            JObject jo = JObject.Parse(jsondata);

            //Get json value by Key
            int nCommandID = (int)jo["Command"];
            DebugWriter.WriteLog("Console_Command(), nCommandID = " + nCommandID.ToString());
            switch (nCommandID)
            {
                ////(Console web page is called) SignPad.Initial ============
                case CommandEnum.CMDID_INITIAL:
                    {
                        DebugWriter.WriteLog("Console_Command(), Rx CMDID_INITIAL...");

                        var cmd = JsonConvert.DeserializeObject<_RxBasicInfo>(jsondata);
                        // Resets the connection state to "not set" so a poll before the window
                        // answers returns "Processing" rather than a state left over from an
                        // earlier session.
                        m_nSignPadConnected = (int)SignPadConnectedStateEnum.SIGNPAD_CONNECTED_NOBESETYET;
                        m_nLastConsoleCommandID = CommandEnum.CMDID_INITIAL;

                        bPostMessage = true;
                        break;
                    }

                //// SignPad.Uninitial ============
                case CommandEnum.CMDID_UNINITIAL:
                    {
                        DebugWriter.WriteLog("Console_Command(), Rx CMDID_UNINITIAL...");

                        var cmd = JsonConvert.DeserializeObject<_RxBasicInfo>(jsondata);
                        m_nLastConsoleCommandID = CommandEnum.CMDID_UNINITIAL;

                        bPostMessage = true;
                        break;
                    }

                //// push web page type... ============
                case CommandEnum.CMDID_PUSH_WEBPAGE_TO_SIGNPAD:
                    {
                        DebugWriter.WriteLog("Console_Command(), Rx CMDID_PUSH_WEBPAGE_TO_SIGNPAD...");

                        _RxPushWebPageToSignPadInfo cmd = JsonConvert.DeserializeObject<_RxPushWebPageToSignPadInfo>(jsondata);
                        // Type and URL are kept for the window side, and the type is echoed in
                        // Data on the console poll. The result is reset to -1 so an old outcome is
                        // not reported for this push.
                        m_nPushWebPageType = cmd.Data.type;
                        m_strURL = cmd.Data.url;

                        m_nGetPushWebPageToSignPadResult = -1;
                        m_nLastConsoleCommandID = CommandEnum.CMDID_PUSH_WEBPAGE_TO_SIGNPAD;

                        bPostMessage = true;
                        break;
                    }

                ////get version...
                case CommandEnum.CMDID_GET_VERSION:
                    {
                        DebugWriter.WriteLog("Console_Command(), Rx CMDID_GET_VERSION...");

                        var cmd = JsonConvert.DeserializeObject<_RxBasicInfo>(jsondata);
                        // Clears the old version and result, but unlike its neighbours this case
                        // leaves bPostMessage false, so the window receives message 1124 for it.
                        m_nGetVersionResult = -1;
                        m_strVersion = String.Empty;
                        m_nLastConsoleCommandID = CommandEnum.CMDID_GET_VERSION;
                        break;
                    }

                ////get sign id...
                case CommandEnum.CMDID_GET_SIGNPAD_ID:
                    {
                        DebugWriter.WriteLog("Console_Command(), Rx CMDID_GET_SIGNPAD_ID...");

                        var cmd = JsonConvert.DeserializeObject<_RxBasicInfo>(jsondata);
                        // Clears any earlier ID so a poll before the window answers sees
                        // "Processing" and an empty Data.
                        m_nGetSignPadIDResult = -1;
                        m_strSignPadID = String.Empty;
                        m_nLastConsoleCommandID = CommandEnum.CMDID_GET_SIGNPAD_ID;

                        bPostMessage = true;
                        break;
                    }

                // CMDID_CLOSE_PUSH_WEBPAGE_TYPE_SIGN.............
                case CommandEnum.CMDID_CLOSE_PUSH_WEBPAGE_TYPE_SIGN:
                    {
                        DebugWriter.WriteLog("Console_Command(), Rx CMDID_CLOSE_PUSH_WEBPAGE_TYPE_SIGN...");

                        // This JSON cmd from console webpage has no parameters! ("Data": "")
                        var cmd = JsonConvert.DeserializeObject<_RxBasicInfo>(jsondata);

                        break;
                    }

                // CMDID_CLOSE_PUSH_WEBPAGE_TYPE_MULTI_SIGN.............
                case CommandEnum.CMDID_CLOSE_PUSH_WEBPAGE_TYPE_MULTI_SIGN:
                    {
                        DebugWriter.WriteLog("Console_Command(), Rx CMDID_CLOSE_PUSH_WEBPAGE_TYPE_MULTI_SIGN...");

                        // This JSON cmd from console webpage has no parameters! ("Data": "")
                        var cmd = JsonConvert.DeserializeObject<_RxBasicInfo>(jsondata);

                        break;
                    }

                // console -> sign pad, CMDID_SEND_MSG_FROM_CONSOLE_WEBPAGE.............
                case CommandEnum.CMDID_SEND_MSG_FROM_CONSOLE_WEBPAGE:
                    {
                        DebugWriter.WriteLog("Console_Command(), Rx CMDID_SEND_MSG_FROM_CONSOLE_WEBPAGE...");

                        var cmd = JsonConvert.DeserializeObject<_RxBasicInfo>(jsondata);
                        // Stores the message text without touching m_nLastConsoleCommandID, so an
                        // ongoing poll keeps tracking the previous command.
                        m_strSendMsgFromConsoleWebPage = cmd.Data;
                        break;
                    }
                default:
                    bRet = false;
                    break;
            }

            // Unlike SignPad_Command, a message is posted here even when the command is not
            // recognised: 1125 for commands that set bPostMessage, otherwise 1124.
            if (bPostMessage)
            {
                MainWindow.PostMessage(m_hMainWnd, 1125u, (IntPtr)nCommandID, IntPtr.Zero);
            }
            else
            {
                MainWindow.PostMessage(m_hMainWnd, 1124u, (IntPtr)nCommandID, IntPtr.Zero);
            }

            DebugWriter.WriteLog("Console_Command() - leave with bRet = " + bRet.ToString());
            return bRet;
        }

        /// <summary>
        /// Builds the console poll reply from m_nLastConsoleCommandID and the matching result
        /// field. Result is "Processing" while the field is still pending. After a sign-pad
        /// completion or device error, the tracked command is CMDID_PUSH_WEBPAGE_TO_SIGNPAD even if
        /// the console last sent something else.
        /// </summary>
        public static string Console_GetCommandResult()
        {
            DebugWriter.WriteLog("Console_GetCommandResult() enter...");

            string strResult = string.Empty;
            DebugWriter.WriteLog("Console_GetCommandResult(), m_nLastConsoleCommandID = " + m_nLastConsoleCommandID.ToString());
            switch (m_nLastConsoleCommandID)
            {
                case CommandEnum.CMDID_INITIAL:
                    {
                        TALVORIAWebSignEvent talvoRiaWebSignEvent = new TALVORIAWebSignEvent();
                        talvoRiaWebSignEvent.Command = m_nLastConsoleCommandID;
                        // The connection state is not reset after being read, so every poll after
                        // the window reports keeps returning the same Success or Failed until the
                        // next initial or uninitial command.
                        if (m_nSignPadConnected == (int)SignPadConnectedStateEnum.SIGNPAD_CONNECTED)
                        {
                            DebugWriter.WriteLog("Console_GetCommandResult(), Rx CMDID_INITIAL, talvoRiaWebSignEvent.Result = 'Success'");
                            talvoRiaWebSignEvent.Result = "Success";
                        }
                        else if (m_nSignPadConnected == (int)SignPadConnectedStateEnum.SIGNPAD_DISCONNECTED)
                        {
                            DebugWriter.WriteLog("Console_GetCommandResult(), Rx CMDID_INITIAL, talvoRiaWebSignEvent.Result = 'Failed'");
                            talvoRiaWebSignEvent.Result = "Failed";
                        }
                        else
                        {
                            talvoRiaWebSignEvent.Result = "Processing";
                        }
                        strResult = JsonConvert.SerializeObject(talvoRiaWebSignEvent);
                        break;
                    }
                case CommandEnum.CMDID_UNINITIAL:
                    {
                        TALVORIAWebSignEvent talvoRiaWebSignEvent = new TALVORIAWebSignEvent();
                        talvoRiaWebSignEvent.Command = m_nLastConsoleCommandID;
                        // Success only once the window has marked the pad disconnected. The state
                        // then returns to "not set", so a second poll after success reports
                        // "Processing".
                        if (m_nSignPadConnected == (int)SignPadConnectedStateEnum.SIGNPAD_DISCONNECTED)
                        {
                            m_nSignPadConnected = (int)SignPadConnectedStateEnum.SIGNPAD_CONNECTED_NOBESETYET;
                            DebugWriter.WriteLog("Console_GetCommandResult(), Rx CMDID_UNINITIAL, talvoRiaWebSignEvent.Result = 'Success'");
                            talvoRiaWebSignEvent.Result = "Success";
                        }
                        else
                        {
                            talvoRiaWebSignEvent.Result = "Processing";
                        }
                        strResult = JsonConvert.SerializeObject(talvoRiaWebSignEvent);
                        break;
                    }
                case CommandEnum.CMDID_PUSH_WEBPAGE_TO_SIGNPAD:
                    {
                        TALVORIAWebSignEvent talvoRiaWebSignEvent = new TALVORIAWebSignEvent();
                        talvoRiaWebSignEvent.Command = m_nLastConsoleCommandID;
                        // Data carries the push type, which the completion updates overwrite with
                        // the type of the session that finished before this poll reads it.
                        talvoRiaWebSignEvent.Data = m_nPushWebPageType.ToString();
                        // Each non-pending code is reported once and reset to -1, so the next poll
                        // returns "Processing" until a new code is written.
                        if (m_nGetPushWebPageToSignPadResult == 1)
                        {
                            m_nGetPushWebPageToSignPadResult = -1;
                            DebugWriter.WriteLog("Console_GetCommandResult(), Rx CMDID_PUSH_WEBPAGE_TO_SIGNPAD, talvoRiaWebSignEvent.Result = 'Success'");
                            talvoRiaWebSignEvent.Result = "Success";
                        }
                        else if (m_nGetPushWebPageToSignPadResult == 0)
                        {
                            m_nGetPushWebPageToSignPadResult = -1;
                            DebugWriter.WriteLog("Console_GetCommandResult(), Rx CMDID_PUSH_WEBPAGE_TO_SIGNPAD, talvoRiaWebSignEvent.Result = 'Failed'");
                            talvoRiaWebSignEvent.Result = "Failed";
                        }
                        else if (m_nGetPushWebPageToSignPadResult == 2) // driver knows "Service Reviews Completed" is done....
                        {
                            m_nGetPushWebPageToSignPadResult = -1;
                            DebugWriter.WriteLog("Console_GetCommandResult(), Rx CMDID_PUSH_WEBPAGE_TO_SIGNPAD, talvoRiaWebSignEvent.Result = 'ExitWebPage'");
                            DebugWriter.WriteLog("Console_GetCommandResult(), service review completed and back to console web page...");

                            // Result 2 is set by the service-reviews completion update. The score
                            // parsed from that sign-pad command is passed back in Data2.
                            talvoRiaWebSignEvent.Data2 = m_nServiceReviewScore.ToString();
                            talvoRiaWebSignEvent.Result = "ExitWebPage";
                        }
                        else if (m_nGetPushWebPageToSignPadResult == 3) // driver knows "Sign Completed" is done....
                        {
                            m_nGetPushWebPageToSignPadResult = -1;
                            DebugWriter.WriteLog("Console_GetCommandResult(), Rx CMDID_PUSH_WEBPAGE_TO_SIGNPAD, talvoRiaWebSignEvent.Result = 'ExitWebPage'");
                            DebugWriter.WriteLog("Console_GetCommandResult(), sign completed and back to console web page...");

                            // Payload for result 3: Data2 holds the PDF, Data3 the PNG sign image,
                            // Data4 the SVG, Data5 the fingerprint feature data and Data6 the sign
                            // ID. Each is an empty string when its return flag or ID is unset. The
                            // strings come from the single sign-image update, so that update must
                            // run before completion for them to be non-empty.
                            if (m_bReturnPDFBase64Data) { talvoRiaWebSignEvent.Data2 = m_strPDFBase64Data; }
                            else { talvoRiaWebSignEvent.Data2 = string.Empty; }


                            if (m_bReturnSignImageBase64Data)
                            {
                                talvoRiaWebSignEvent.Data3 = m_strSignImageBase64Data;
                                talvoRiaWebSignEvent.Data4 = m_strSignSVGImageBase64Data;
                                talvoRiaWebSignEvent.Data5 = m_strSignFPFeatureBase64Data;
                                string strMsg = string.Format("m_strSignImageBase64Data.Legnth = {0},  m_strPDFBase64Data.Legnth = {1}, m_strSignSVGImageBase64Data.Legnth = {2}, m_strSignFPFeatureBase64Data.Legnth = {3}",
                                    m_strSignImageBase64Data.Length, m_strPDFBase64Data.Length, m_strSignSVGImageBase64Data.Length, m_strSignFPFeatureBase64Data.Length);
                                DebugWriter.WriteLog("Console_GetCommandResult(), m_bReturnSignImageBase64Data=true, " + strMsg);
                            }
                            else
                            {
                                talvoRiaWebSignEvent.Data3 = string.Empty;
                                talvoRiaWebSignEvent.Data4 = string.Empty;
                                talvoRiaWebSignEvent.Data5 = string.Empty;
                            }

                            if (!string.IsNullOrEmpty(m_strReturnSignId)) { talvoRiaWebSignEvent.Data6 = m_strReturnSignId; }
                            else { talvoRiaWebSignEvent.Data6 = string.Empty; }

                            talvoRiaWebSignEvent.Result = "ExitWebPage";

                            //clear member flags...
                            m_bReturnPDFBase64Data = false;
                            m_strPDFBase64Data = string.Empty;
                            m_bReturnSignImageBase64Data = false;
                            m_strSignImageBase64Data = string.Empty;
                            m_strSignSVGImageBase64Data = string.Empty;
                            m_strSignFPFeatureBase64Data = string.Empty;
                            m_strReturnSignId = string.Empty;
                        }
                        else if (m_nGetPushWebPageToSignPadResult == 4) // driver knows "Multi-Sign Completed" is done....
                        {
                            m_nGetPushWebPageToSignPadResult = -1;
                            DebugWriter.WriteLog("Console_GetCommandResult(), Rx CMDID_PUSH_WEBPAGE_TO_SIGNPAD, talvoRiaWebSignEvent.Result = 'ExitWebPage'");
                            DebugWriter.WriteLog("Console_GetCommandResult(), multi sign completed and back to console web page...");

                            // Payload for result 4, laid out by slot: slot 1 goes to
                            // Data3/Data6/Data9, slot 2 to Data4/Data7/Data10, slot 3 to
                            // Data5/Data8/Data11 (image, SVG, fingerprint data). Data2 holds the
                            // PDF and Data12 the sign ID. Each slot is filled only when its return
                            // flag from the multi-sign-completed command is true.
                            if (m_bReturnPDFBase64Data) { talvoRiaWebSignEvent.Data2 = m_strPDFBase64Data; }
                            else { talvoRiaWebSignEvent.Data2 = string.Empty; }

                            if (m_bReturnMultiSignImageBase64DataList[0])
                            {
                                talvoRiaWebSignEvent.Data3 = m_strMultiSignImageBase64DataList[0];
                                talvoRiaWebSignEvent.Data6 = m_strMultiSignSVGImageBase64DataList[0];
                                talvoRiaWebSignEvent.Data9 = m_strMultiSignFPFeatureBase64DataList[0];
                            }
                            else
                            {
                                talvoRiaWebSignEvent.Data3 = string.Empty;
                                talvoRiaWebSignEvent.Data6 = string.Empty;
                                talvoRiaWebSignEvent.Data9 = string.Empty;
                            }

                            if (m_bReturnMultiSignImageBase64DataList[1])
                            {
                                talvoRiaWebSignEvent.Data4 = m_strMultiSignImageBase64DataList[1];
                                talvoRiaWebSignEvent.Data7 = m_strMultiSignSVGImageBase64DataList[1];
                                talvoRiaWebSignEvent.Data10 = m_strMultiSignFPFeatureBase64DataList[1];
                            }
                            else
                            {
                                talvoRiaWebSignEvent.Data4 = string.Empty;
                                talvoRiaWebSignEvent.Data7 = string.Empty;
                                talvoRiaWebSignEvent.Data10 = string.Empty;
                            }

                            if (m_bReturnMultiSignImageBase64DataList[2])
                            {
                                talvoRiaWebSignEvent.Data5 = m_strMultiSignImageBase64DataList[2];
                                talvoRiaWebSignEvent.Data8 = m_strMultiSignSVGImageBase64DataList[2];
                                talvoRiaWebSignEvent.Data11 = m_strMultiSignFPFeatureBase64DataList[2];
                            }
                            else
                            {
                                talvoRiaWebSignEvent.Data5 = string.Empty;
                                talvoRiaWebSignEvent.Data8 = string.Empty;
                                talvoRiaWebSignEvent.Data11 = string.Empty;
                            }

                            if (!string.IsNullOrEmpty(m_strReturnSignId)) { talvoRiaWebSignEvent.Data12 = m_strReturnSignId; }
                            else { talvoRiaWebSignEvent.Data12 = string.Empty; }
                            DebugWriter.WriteLog("Console_GetCommandResult(), talvoRiaWebSignEvent.Data12 = " + talvoRiaWebSignEvent.Data12);

                            talvoRiaWebSignEvent.Result = "ExitWebPage";

                            //clear member flags...
                            m_strPDFBase64Data = string.Empty;
                            for (int i = 0; i < SAVE_MULTI_SIGN_IMAGE_ID_MAX; i++)
                            {
                                m_bReturnMultiSignImageBase64DataList[i] = false;
                                m_strMultiSignImageBase64DataList[i] = string.Empty;
                                m_strMultiSignSVGImageBase64DataList[i] = string.Empty;
                                m_strMultiSignFPFeatureBase64DataList[i] = string.Empty;
                            }
                            m_strReturnSignId = string.Empty;
                        }
                        else if (m_nGetPushWebPageToSignPadResult == 5)
                        {
                            // Result 5 comes from the device-error update. The stored single-sign
                            // and multi-sign data and flags are wiped before the console is told
                            // to leave the page.
                            m_nGetPushWebPageToSignPadResult = -1;

                            //clear member flags...
                            m_bReturnPDFBase64Data = false;
                            m_strPDFBase64Data = string.Empty;
                            m_bReturnSignImageBase64Data = false;
                            m_strSignImageBase64Data = string.Empty;
                            m_strSignSVGImageBase64Data = string.Empty;
                            m_strSignFPFeatureBase64Data = string.Empty;


                            m_strPDFBase64Data = string.Empty;
                            for (int i = 0; i < SAVE_MULTI_SIGN_IMAGE_ID_MAX; i++)
                            {
                                m_bReturnMultiSignImageBase64DataList[i] = false;
                                m_strMultiSignImageBase64DataList[i] = string.Empty;
                                m_strMultiSignSVGImageBase64DataList[i] = string.Empty;
                                m_strMultiSignFPFeatureBase64DataList[i] = string.Empty;
                            }

                            DebugWriter.WriteLog("Console_GetCommandResult(), Rx CMDID_PUSH_WEBPAGE_TO_SIGNPAD, talvoRiaWebSignEvent.Result = 'ExitWebPageDueToSignPadError'");
                            DebugWriter.WriteLog("Console_GetCommandResult(),  signpad device Error !!! so back to console web page !");
                            talvoRiaWebSignEvent.Result = "ExitWebPageDueToSignPadError";
                        }
                        else
                        {
                            // Covers -1 and any code not handled above.
                            talvoRiaWebSignEvent.Result = "Processing";
                        }
                        strResult = JsonConvert.SerializeObject(talvoRiaWebSignEvent);
                        break;
                    }
                case CommandEnum.CMDID_GET_VERSION:
                    {
                        TALVORIAWebSignEvent talvoRiaWebSignEvent = new TALVORIAWebSignEvent();
                        talvoRiaWebSignEvent.Command = m_nLastConsoleCommandID;
                        // Data holds the stored version even while pending, so it is empty until
                        // the update writes it. Unlike the push result, this result field is not
                        // reset on read.
                        talvoRiaWebSignEvent.Data = m_strVersion;
                        if (m_nGetVersionResult == 1)
                        {
                            DebugWriter.WriteLog("Console_GetCommandResult(), Rx CMDID_GET_VERSION, talvoRiaWebSignEvent.Result = 'Success'");
                            talvoRiaWebSignEvent.Result = "Success";
                        }
                        else if (m_nGetVersionResult == 0)
                        {
                            DebugWriter.WriteLog("Console_GetCommandResult(), Rx CMDID_GET_VERSION, talvoRiaWebSignEvent.Result = 'Failed'");
                            talvoRiaWebSignEvent.Result = "Failed";
                        }
                        else
                        {
                            talvoRiaWebSignEvent.Result = "Processing";
                        }
                        strResult = JsonConvert.SerializeObject(talvoRiaWebSignEvent);
                        break;
                    }
                case CommandEnum.CMDID_GET_SIGNPAD_ID:
                    {
                        TALVORIAWebSignEvent talvoRiaWebSignEvent = new TALVORIAWebSignEvent();
                        talvoRiaWebSignEvent.Command = m_nLastConsoleCommandID;
                        // Follows the same pattern as the version case: the ID and result persist
                        // across polls until the next get-ID command clears them.
                        talvoRiaWebSignEvent.Data = m_strSignPadID;
                        if (m_nGetSignPadIDResult == 1)
                        {
                            DebugWriter.WriteLog("Console_GetCommandResult(), Rx CMDID_GET_SIGNPAD_ID, talvoRiaWebSignEvent.Result = 'Success'");
                            talvoRiaWebSignEvent.Result = "Success";
                        }
                        else if (m_nGetSignPadIDResult == 0)
                        {
                            DebugWriter.WriteLog("Console_GetCommandResult(), Rx CMDID_GET_SIGNPAD_ID, talvoRiaWebSignEvent.Result = 'Failed'");
                            talvoRiaWebSignEvent.Result = "Failed";
                        }
                        else
                        {
                            talvoRiaWebSignEvent.Result = "Processing";
                        }
                        strResult = JsonConvert.SerializeObject(talvoRiaWebSignEvent);
                        break;
                    }
                // Any other tracked ID, including the initial COMMANDID_NONE, yields an event
                // whose Command is COMMANDID_ERR, with no Result set here.
                default:
                    TALVORIAWebSignEvent talvoRiaWebSignEventErr = new TALVORIAWebSignEvent();
                    talvoRiaWebSignEventErr.Command = CommandEnum.COMMANDID_ERR;
                    strResult = JsonConvert.SerializeObject(talvoRiaWebSignEventErr);
                    break;
            }

            DebugWriter.WriteLog("Console_GetCommandResult() - leave !");
            return strResult;
        }

        //========== sign pad ==== driver API level for console web page....
        public static bool SignPad_Command(string jsondata)
        {
            DebugWriter.WriteLog("SignPad_Command() enter, jsondata = " + jsondata);

            bool bRet = true;

            bool bPostMessage = false;
            // Completion commands post message 1126 instead of 1125 or 1124.
            bool bPostMessage2 = false; // if the command is "Sign Completed!!", we need to post 2 messages!

            //Convert from type string to type JObject:
            JObject jo = JObject.Parse(jsondata);

            //Get json value by Key
            int nCommandID = (int)jo["Command"];
            DebugWriter.WriteLog("SignPad_Command(), nCommandID = " + nCommandID.ToString());
            switch (nCommandID)
            {
                ////C9 :enableSignPadMouse ============
                case CommandEnum.CMDID_ENABLE_SIGNPAD_MOUSE:
                    {
                        DebugWriter.WriteLog("SignPad_Command(), Rx CMDID_ENABLE_SIGNPAD_MOUSE...");

                        var cmd = JsonConvert.DeserializeObject<_RxBasicInfo>(jsondata);
                        // Convert.ToBoolean accepts "true" or "false" in any letter case and turns
                        // null into false; any other text throws FormatException.
                        m_bEnableSignPadMouse = Convert.ToBoolean(cmd.Data);

                        m_nLastSignPadCommandID = CommandEnum.CMDID_ENABLE_SIGNPAD_MOUSE;

                        bPostMessage = true;
                        break;
                    }

                ////C6 :Service Reviews Completed!!
                case CommandEnum.CMDID_SERVICE_REVIEWS_COMPLETED:
                    {
                        DebugWriter.WriteLog("SignPad_Command(), Rx CMDID_SERVICE_REVIEWS_COMPLETED...");

                        var cmd = JsonConvert.DeserializeObject<_RxBasicInfo>(jsondata);
                        // Convert.ToInt32 turns a null string into 0 and throws FormatException on
                        // non-numeric text, for example "4.5".
                        m_nServiceReviewScore = Convert.ToInt32(cmd.Data);

                        m_nLastSignPadCommandID = CommandEnum.CMDID_SERVICE_REVIEWS_COMPLETED;

                        // need to notify console web page to close "signature webpage type" since it's completed!
                        bPostMessage2 = true;

                        break;
                    }

                ////C7 :Update sign canvas...
                case CommandEnum.CMDID_UPDATE_SIGN_CANVAS_INFO:
                    {
                        DebugWriter.WriteLog("SignPad_Command(), Rx CMDID_UPDATE_SIGN_CANVAS_INFO...");

                        var updateSignCanvasInfo = JsonConvert.DeserializeObject<_RxUpdateSignCanvasInfo>(jsondata);

                        int nID = updateSignCanvasInfo.Data.ID;

                        // Pen width is clamped to 1..10 and pen style to 1..2, for example a width
                        // of 15 becomes 10 and 0 becomes 1. The clamped values only feed the log
                        // line below; m_currentUpdateSignCanvasInfo keeps the values as received.
                        int nPenWidthLevel = Math.Max(1, Math.Min(10, updateSignCanvasInfo.Data.PenWidthLevel));

                        int nPenStyle = Math.Max(1, Math.Min(2, updateSignCanvasInfo.Data.PenStyle));

                        Point ptPos = updateSignCanvasInfo.Data.LeftTopPosition;

                        int nLeft = (int)ptPos.X;
                        int nTop = (int)ptPos.Y;

                        int nWidth = updateSignCanvasInfo.Data.Width;

                        int nHeight = updateSignCanvasInfo.Data.Height;

                        // Replaces the previous canvas settings with the whole received object so
                        // the window side can read the latest one.
                        m_currentUpdateSignCanvasInfo = updateSignCanvasInfo;

                        string strMsg = String.Format("updateSignCanvasInfo.Data.ID={0}, PenWidthLevel={1}, PenStyle={2}, Left={3}, nTop={4}, nWidth={5}, nHeight={6}",
                                                         nID, nPenWidthLevel, nPenStyle, nLeft, nTop, nWidth, nHeight);
                        DebugWriter.WriteLog("SignPad_Command(), Rx CMDID_UPDATE_SIGN_CANVAS_INFO, " + strMsg);

                        m_nLastSignPadCommandID = CommandEnum.CMDID_UPDATE_SIGN_CANVAS_INFO;

                        bPostMessage = true;
                        break;
                    }

                ////C10 :Clear sign canvas data...
                case CommandEnum.CMDID_CLEAR_SIGN_CANVAS_DATA:
                    {
                        DebugWriter.WriteLog("SignPad_Command(), Rx CMDID_CLEAR_SIGN_CANVAS_DATA...");

                        var cmd = JsonConvert.DeserializeObject<_RxBasicInfo>(jsondata);

                        m_nLastSignPadCommandID = CommandEnum.CMDID_CLEAR_SIGN_CANVAS_DATA;

                        bPostMessage = true;
                        break;
                    }

                //// CMDID_GET_FINAL_SIGN_IMAGE_BASE64_DATA=16.............
                case CommandEnum.CMDID_GET_FINAL_SIGN_IMAGE_BASE64_DATA:
                    {
                        DebugWriter.WriteLog("SignPad_Command(), Rx CMDID_GET_FINAL_SIGN_IMAGE_BASE64_DATA...");

                        var cmd = JsonConvert.DeserializeObject<_RxBasicInfo>(jsondata);
                        m_bEnableDateTimeInfo = false;
                        string strData = cmd.Data;
                        // An empty or missing Data keeps the date/time flag false, which was set
                        // just above, instead of passing it to Convert.ToBoolean.
                        if (!String.IsNullOrEmpty(strData))
                        {
                            m_bEnableDateTimeInfo = Convert.ToBoolean(strData);
                        }

                        m_nLastSignPadCommandID = CommandEnum.CMDID_GET_FINAL_SIGN_IMAGE_BASE64_DATA;
                        bPostMessage = true;

                        break;
                    }

                //// CMDID_GET_SIGN_IMAGE_BASE64_DATA=11.............
                case CommandEnum.CMDID_GET_SIGN_IMAGE_BASE64_DATA:
                    {
                        DebugWriter.WriteLog("SignPad_Command(), Rx CMDID_GET_SIGN_IMAGE_BASE64_DATA...");

                        var cmd = JsonConvert.DeserializeObject<_RxSaveImageInfo>(jsondata);

                        // Copies the save options for the window side. The window answers through
                        // the sign-image update, which fills the four stored strings and sets this
                        // command as the tracked one.
                        m_bEnableCurrentWebPageSavedAsPDFBase64Data = cmd.EnableCurrentWebPageSavedAsPDFBase64Data;
                        m_nCropImageHorizontalMargin = cmd.CropImageHorizontalMargin;
                        m_nCropImageVerticalMargin = cmd.CropImageVerticalMargin;

                        m_nLastSignPadCommandID = CommandEnum.CMDID_GET_SIGN_IMAGE_BASE64_DATA;
                        bPostMessage = true;

                        break;
                    }

                ////C5 : ... sign completed!
                case CommandEnum.CMDID_SIGN_COMPLETED:
                    {
                        DebugWriter.WriteLog("SignPad_Command(), Rx CMDID_SIGN_COMPLETED...");

                        var rxSignCompletedInfo = JsonConvert.DeserializeObject<_RxSignCompletedInfo>(jsondata);
                        // Records which payloads the console should receive later. The data itself
                        // is not taken from this command; it comes from the earlier sign-image
                        // update.
                        m_bReturnPDFBase64Data = Convert.ToBoolean(rxSignCompletedInfo.Data);
                        m_bReturnSignImageBase64Data = Convert.ToBoolean(rxSignCompletedInfo.Data2);
                        m_strReturnSignId = rxSignCompletedInfo.Data3;

                        string strMsg = String.Format("m_bReturnSignImageBase64Data = {0},  m_bReturnPDFBase64Data = {1}, m_strReturnSignId = {2}",
                            m_bReturnSignImageBase64Data, m_bReturnPDFBase64Data, m_strReturnSignId);
                        DebugWriter.WriteLog("SignPad_Command(), " + strMsg);

                        m_nLastSignPadCommandID = CommandEnum.CMDID_SIGN_COMPLETED;

                        // need to notify console web page to close "signature webpage type" since it's completed!
                        bPostMessage2 = true;
                        break;
                    }

                //// CMDID_GET_MULTI_SIGN_IMAGE_BASE64_DATA=12.............
                case CommandEnum.CMDID_GET_MULTI_SIGN_IMAGE_BASE64_DATA:
                    {
                        DebugWriter.WriteLog("SignPad_Command(), Rx CMDID_GET_MULTI_SIGN_IMAGE_BASE64_DATA...");

                        var cmd = JsonConvert.DeserializeObject<_RxSaveMultiSignImageInfo>(jsondata);
                        // The slot ID is stored before the range check, so an invalid value
                        // briefly sits in the field until the else branch resets it to 0.
                        m_nSaveMultiSignImageID = cmd.ID;

                        // Accepts IDs 1 to 3. For example ID 4 resets the slot to 0 and returns
                        // false, and the bRet check below then skips posting.
                        if (m_nSaveMultiSignImageID >= SAVE_MULTI_SIGN_IMAGE_ID_MIN && m_nSaveMultiSignImageID <= SAVE_MULTI_SIGN_IMAGE_ID_MAX)
                        {
                            m_nCropImageHorizontalMargin = cmd.CropImageHorizontalMargin;
                            m_nCropImageVerticalMargin = cmd.CropImageVerticalMargin;
                            m_bEnableDateTimeInfo = cmd.EnableDateTimeInfo;
                            DebugWriter.WriteLog("SignPad_Command(), m_bEnableDateTimeInfo=" + m_bEnableDateTimeInfo.ToString());

                            m_nLastSignPadCommandID = CommandEnum.CMDID_GET_MULTI_SIGN_IMAGE_BASE64_DATA;
                            bPostMessage = true;
                        }
                        else
                        {
                            m_nSaveMultiSignImageID = 0;
                            bRet = false;
                        }

                        break;
                    }

                //// CMDID_DELETE_LOCAL_FILE=14.............
                case CommandEnum.CMDID_DELETE_LOCAL_FILE:
                    {
                        DebugWriter.WriteLog("SignPad_Command(), Rx CMDID_DELETE_LOCAL_FILE...");

                        var cmd = JsonConvert.DeserializeObject<_RxBasicInfo>(jsondata);
                        // Stores the path and leaves bPostMessage and bPostMessage2 false, so the
                        // window receives message 1124; the outcome arrives through the
                        // delete-file update.
                        m_strToBeDeletedLocalFilePath = cmd.Data;

                        m_nLastSignPadCommandID = CommandEnum.CMDID_DELETE_LOCAL_FILE;

                        break;
                    }

                //// _RxMultiSignCompletedInfo
                case CommandEnum.CMDID_MULTI_SIGN_COMPLETED:
                    {
                        DebugWriter.WriteLog("SignPad_Command(), Rx CMDID_MULTI_SIGN_COMPLETED...");

                        var rxMultiSignCompletedInfo = JsonConvert.DeserializeObject<_RxMultiSignCompletedInfo>(jsondata);

                        // Data2..Data4 become the return flags for slots 1..3, read by the console
                        // poll once the window reports multi-sign completion.
                        m_bEnableCurrentWebPageSavedAsPDFBase64Data = rxMultiSignCompletedInfo.EnableCurrentWebPageSavedAsPDFBase64Data;

                        m_bReturnPDFBase64Data = Convert.ToBoolean(rxMultiSignCompletedInfo.Data);

                        m_bReturnMultiSignImageBase64DataList[0] = Convert.ToBoolean(rxMultiSignCompletedInfo.Data2);

                        m_bReturnMultiSignImageBase64DataList[1] = Convert.ToBoolean(rxMultiSignCompletedInfo.Data3);

                        m_bReturnMultiSignImageBase64DataList[2] = Convert.ToBoolean(rxMultiSignCompletedInfo.Data4);

                        m_strReturnSignId = rxMultiSignCompletedInfo.Data5;
                        DebugWriter.WriteLog("SignPad_Command(), m_strReturnSignId = " + m_strReturnSignId);

                        m_nLastSignPadCommandID = CommandEnum.CMDID_MULTI_SIGN_COMPLETED;

                        bPostMessage2 = true;
                        break;
                    }

                // signpad -> console, CMDID_SEND_MSG_FROM_SIGNPAD_WEBPAGE.............
                case CommandEnum.CMDID_SEND_MSG_FROM_SIGNPAD_WEBPAGE:
                    {
                        DebugWriter.WriteLog("Console_Command(), Rx CMDID_SEND_MSG_FROM_SIGNPAD_WEBPAGE...");

                        var cmd = JsonConvert.DeserializeObject<_RxBasicInfo>(jsondata);
                        // Like the console-to-pad message case, this only stores the text and
                        // leaves the tracked sign-pad command unchanged.
                        m_strSendMsgFromSignPadWebPage = cmd.Data;
                        break;
                    }

                default:
                    bRet = false;
                    break;
            }

            // Message choice: 1125 for commands flagged to post, 1126 for completion commands,
            // 1124 for the rest. Nothing is posted when bRet is false.
            if (bRet)
            {
                if (bPostMessage)
                {
                    MainWindow.PostMessage(m_hMainWnd, 1125u, (IntPtr)nCommandID, IntPtr.Zero);
                }
                else if (bPostMessage2)
                {
                    MainWindow.PostMessage(m_hMainWnd, 1126u, (IntPtr)nCommandID, IntPtr.Zero);
                }
                else
                {
                    MainWindow.PostMessage(m_hMainWnd, 1124u, (IntPtr)nCommandID, IntPtr.Zero);
                }
            }

            DebugWriter.WriteLog("SignPad_Command() - leave with bRet = " + bRet.ToString());
            return bRet;
        }

        /// <summary>
        /// Builds the sign-pad poll reply from m_nLastSignPadCommandID. Most cases report a 0 or 1
        /// result once and then reset it to -1. Several update methods also set the tracked ID
        /// themselves, so the poll follows the window's latest answer.
        /// </summary>
        public static string SignPad_GetCommandResult()
        {
            DebugWriter.WriteLog("SignPad_GetCommandResult() enter...");

            string strResult = string.Empty;
            DebugWriter.WriteLog("SignPad_GetCommandResult(), m_nLastSignPadCommandID = " + m_nLastSignPadCommandID.ToString());
            switch (m_nLastSignPadCommandID)
            {
                case CommandEnum.CMDID_ENABLE_SIGNPAD_MOUSE:
                    {
                        TALVORIAWebSignEvent talvoRiaWebSignEvent = new TALVORIAWebSignEvent();
                        talvoRiaWebSignEvent.Command = m_nLastSignPadCommandID;
                        if (m_nGetEnableSignPadMouseResult == 1)
                        {
                            m_nGetEnableSignPadMouseResult = -1;
                            DebugWriter.WriteLog("SignPad_GetCommandResult(), Rx CMDID_ENABLE_SIGNPAD_MOUSE, talvoRiaWebSignEvent.Result = 'Success'");
                            talvoRiaWebSignEvent.Result = "Success";
                        }
                        else if (m_nGetEnableSignPadMouseResult == 0)
                        {
                            m_nGetEnableSignPadMouseResult = -1;
                            DebugWriter.WriteLog("SignPad_GetCommandResult(), Rx CMDID_ENABLE_SIGNPAD_MOUSE, talvoRiaWebSignEvent.Result = 'Failed'");
                            talvoRiaWebSignEvent.Result = "Failed";
                        }
                        else
                        {
                            talvoRiaWebSignEvent.Result = "Processing";
                        }
                        strResult = JsonConvert.SerializeObject(talvoRiaWebSignEvent);
                        break;
                    }

                case CommandEnum.CMDID_SERVICE_REVIEWS_COMPLETED:
                    {
                        TALVORIAWebSignEvent talvoRiaWebSignEvent = new TALVORIAWebSignEvent();
                        talvoRiaWebSignEvent.Command = m_nLastSignPadCommandID;
                        if (m_nGetServiceReviewsCompletedResult == 1)
                        {
                            m_nGetServiceReviewsCompletedResult = -1;
                            DebugWriter.WriteLog("SignPad_GetCommandResult(), Rx CMDID_SERVICE_REVIEWS_COMPLETED, talvoRiaWebSignEvent.Result = 'Success'");
                            talvoRiaWebSignEvent.Result = "Success";
                        }
                        else if (m_nGetServiceReviewsCompletedResult == 0)
                        {
                            m_nGetServiceReviewsCompletedResult = -1;
                            DebugWriter.WriteLog("SignPad_GetCommandResult(), Rx CMDID_SERVICE_REVIEWS_COMPLETED, talvoRiaWebSignEvent.Result = 'Failed'");
                            talvoRiaWebSignEvent.Result = "Failed";
                        }
                        else
                        {
                            talvoRiaWebSignEvent.Result = "Processing";
                        }
                        strResult = JsonConvert.SerializeObject(talvoRiaWebSignEvent);
                        break;
                    }

                case CommandEnum.CMDID_UPDATE_SIGN_CANVAS_INFO:
                    {
                        TALVORIAWebSignEvent talvoRiaWebSignEvent = new TALVORIAWebSignEvent();
                        talvoRiaWebSignEvent.Command = m_nLastSignPadCommandID;
                        if (m_nGetUpdateSignCanvasInfoResult == 1)
                        {
                            m_nGetUpdateSignCanvasInfoResult = -1;
                            DebugWriter.WriteLog("SignPad_GetCommandResult(), Rx CMDID_UPDATE_SIGN_CANVAS_INFO, talvoRiaWebSignEvent.Result = 'Success'");
                            talvoRiaWebSignEvent.Result = "Success";
                        }
                        else if (m_nGetUpdateSignCanvasInfoResult == 0)
                        {
                            m_nGetUpdateSignCanvasInfoResult = -1;
                            DebugWriter.WriteLog("SignPad_GetCommandResult(), Rx CMDID_UPDATE_SIGN_CANVAS_INFO, talvoRiaWebSignEvent.Result = 'Failed'");
                            talvoRiaWebSignEvent.Result = "Failed";
                        }
                        else if (m_nGetUpdateSignCanvasInfoResult == 2)
                        {
                            // Queue.Count() here is the LINQ extension. Each poll hands out at
                            // most one queued image in Data with Result "NewSignData".
                            if (m_queueNewSignPNGBase64Data.Count() > 0)
                            {
                                talvoRiaWebSignEvent.Data = m_queueNewSignPNGBase64Data.Dequeue();
                                DebugWriter.WriteLog("SignPad_GetCommandResult(), Rx CMDID_UPDATE_SIGN_CANVAS_INFO, talvoRiaWebSignEvent.Result = 'NewSignData'");
                                talvoRiaWebSignEvent.Result = "NewSignData";
                            }
                            else
                            {
                                talvoRiaWebSignEvent.Result = "Processing";
                            }
                        }
                        else
                        {
                            talvoRiaWebSignEvent.Result = "Processing";
                        }
                        strResult = JsonConvert.SerializeObject(talvoRiaWebSignEvent);
                        break;
                    }

                case CommandEnum.CMDID_CLEAR_SIGN_CANVAS_DATA:
                    {
                        TALVORIAWebSignEvent talvoRiaWebSignEvent = new TALVORIAWebSignEvent();
                        talvoRiaWebSignEvent.Command = m_nLastSignPadCommandID;
                        if (m_nGetClearSignCanvasDataResult == 1)
                        {
                            m_nGetClearSignCanvasDataResult = -1;
                            // After a clear finishes, tracking moves back to the update-canvas
                            // command so the following polls resume delivering new sign images.
                            m_nLastSignPadCommandID = CommandEnum.CMDID_UPDATE_SIGN_CANVAS_INFO;
                            DebugWriter.WriteLog("SignPad_GetCommandResult(), Rx CMDID_CLEAR_SIGN_CANVAS_DATA, talvoRiaWebSignEvent.Result = 'Success'");
                            talvoRiaWebSignEvent.Result = "Success";
                        }
                        else if (m_nGetClearSignCanvasDataResult == 0)
                        {
                            m_nGetClearSignCanvasDataResult = -1;
                            m_nLastSignPadCommandID = CommandEnum.CMDID_UPDATE_SIGN_CANVAS_INFO;
                            DebugWriter.WriteLog("SignPad_GetCommandResult(), Rx CMDID_CLEAR_SIGN_CANVAS_DATA, talvoRiaWebSignEvent.Result = 'Failed'");
                            talvoRiaWebSignEvent.Result = "Failed";
                        }
                        else
                        {
                            talvoRiaWebSignEvent.Result = "Processing";
                        }
                        strResult = JsonConvert.SerializeObject(talvoRiaWebSignEvent);
                        break;
                    }

                ////=============== CMDID_GET_FINAL_SIGN_IMAGE_BASE64_DATA=16 ============
                case CommandEnum.CMDID_GET_FINAL_SIGN_IMAGE_BASE64_DATA:
                    {
                        TALVORIAWebSignEvent talvoRiaWebSignEvent = new TALVORIAWebSignEvent();
                        talvoRiaWebSignEvent.Command = m_nLastSignPadCommandID;
                        if (m_nGetFinalSignImageBase64DataResult == 1)
                        {
                            m_nGetFinalSignImageBase64DataResult = -1;
                            // On success, Data carries the final image string; a failed poll
                            // leaves Data unset.
                            talvoRiaWebSignEvent.Data = m_strFinalSignImageBase64Data;
                            DebugWriter.WriteLog("SignPad_GetCommandResult(), Rx CMDID_GET_FINAL_SIGN_IMAGE_BASE64_DATA, talvoRiaWebSignEvent.Result = 'Success'");
                            talvoRiaWebSignEvent.Result = "Success";
                        }
                        else if (m_nGetFinalSignImageBase64DataResult == 0)
                        {
                            m_nGetFinalSignImageBase64DataResult = -1;
                            DebugWriter.WriteLog("SignPad_GetCommandResult(), Rx CMDID_GET_FINAL_SIGN_IMAGE_BASE64_DATA, talvoRiaWebSignEvent.Result = 'Failed'");
                            talvoRiaWebSignEvent.Result = "Failed";
                        }
                        else
                        {
                            talvoRiaWebSignEvent.Result = "Processing";
                        }
                        strResult = JsonConvert.SerializeObject(talvoRiaWebSignEvent);
                        break;
                    }


                ////=============== CMDID_GET_SIGN_IMAGE_BASE64_DATA=11 ============
                case CommandEnum.CMDID_GET_SIGN_IMAGE_BASE64_DATA:
                    {
                        TALVORIAWebSignEvent talvoRiaWebSignEvent = new TALVORIAWebSignEvent();
                        talvoRiaWebSignEvent.Command = m_nLastSignPadCommandID;
                        if (m_nGetSignImageBase64DataResult == 1)
                        {
                            m_nGetSignImageBase64DataResult = -1;
                            // Layout of a successful single sign-image reply: Data holds the PDF,
                            // Data2 the PNG image, Data3 the SVG and Data4 the fingerprint feature
                            // data.
                            talvoRiaWebSignEvent.Data = m_strPDFBase64Data;
                            talvoRiaWebSignEvent.Data2 = m_strSignImageBase64Data;
                            talvoRiaWebSignEvent.Data3 = m_strSignSVGImageBase64Data; // svg image...
                            talvoRiaWebSignEvent.Data4 = m_strSignFPFeatureBase64Data; // FP Feature data...
                            DebugWriter.WriteLog("SignPad_GetCommandResult(), Rx CMDID_GET_SIGN_IMAGE_BASE64_DATA, talvoRiaWebSignEvent.Result = 'Success'");
                            talvoRiaWebSignEvent.Result = "Success";
                        }
                        else if (m_nGetSignImageBase64DataResult == 0)
                        {
                            m_nGetSignImageBase64DataResult = -1;
                            DebugWriter.WriteLog("SignPad_GetCommandResult(), Rx CMDID_GET_SIGN_IMAGE_BASE64_DATA, talvoRiaWebSignEvent.Result = 'Failed'");
                            talvoRiaWebSignEvent.Result = "Failed";
                        }
                        else
                        {
                            talvoRiaWebSignEvent.Result = "Processing";
                        }
                        strResult = JsonConvert.SerializeObject(talvoRiaWebSignEvent);
                        break;
                    }

                ////=============== CMDID_SIGN_COMPLETED=5.............
                case CommandEnum.CMDID_SIGN_COMPLETED:
                    {
                        TALVORIAWebSignEvent talvoRiaWebSignEvent = new TALVORIAWebSignEvent();
                        talvoRiaWebSignEvent.Command = m_nLastSignPadCommandID;
                        // Only ever set to 1 by the completion update, so this case reports
                        // "Success" once and then "Processing".
                        if (m_nGetSignCompletedResult == 1)
                        {
                            m_nGetSignCompletedResult = -1;
                            DebugWriter.WriteLog("SignPad_GetCommandResult(), Rx CMDID_SIGN_COMPLETED, talvoRiaWebSignEvent.Result = 'Success'");
                            talvoRiaWebSignEvent.Result = "Success";
                        }
                        else if (m_nGetSignCompletedResult == 0)
                        {
                            m_nGetSignCompletedResult = -1;
                            DebugWriter.WriteLog("SignPad_GetCommandResult(), Rx CMDID_SIGN_COMPLETED, talvoRiaWebSignEvent.Result = 'Failed'");
                            talvoRiaWebSignEvent.Result = "Failed";
                        }
                        else
                        {
                            talvoRiaWebSignEvent.Result = "Processing";
                        }
                        strResult = JsonConvert.SerializeObject(talvoRiaWebSignEvent);
                        break;
                    }

                ////=============== CMDID_GET_MULTI_SIGN_IMAGE_BASE64_DATA=12 ============
                case CommandEnum.CMDID_GET_MULTI_SIGN_IMAGE_BASE64_DATA:
                    {
                        TALVORIAWebSignEvent talvoRiaWebSignEvent = new TALVORIAWebSignEvent();
                        talvoRiaWebSignEvent.Command = m_nLastSignPadCommandID;
                        if (m_nGetMultiSignImageBase64DataResult == 1)
                        {
                            m_nGetMultiSignImageBase64DataResult = -1;
                            // Returns the strings of the slot named by the last valid multi
                            // sign-image command; for example slot 2 reads index 1.
                            talvoRiaWebSignEvent.Data = m_strMultiSignImageBase64DataList[m_nSaveMultiSignImageID - 1];
                            talvoRiaWebSignEvent.Data2 = m_strMultiSignSVGImageBase64DataList[m_nSaveMultiSignImageID - 1]; // svg image...
                            talvoRiaWebSignEvent.Data3 = m_strMultiSignFPFeatureBase64DataList[m_nSaveMultiSignImageID - 1]; // FP feature data...
                            DebugWriter.WriteLog("SignPad_GetCommandResult(), Rx CMDID_GET_MULTI_SIGN_IMAGE_BASE64_DATA, talvoRiaWebSignEvent.Result = 'Success'");
                            talvoRiaWebSignEvent.Result = "Success";
                        }
                        else if (m_nGetMultiSignImageBase64DataResult == 0)
                        {
                            m_nGetMultiSignImageBase64DataResult = -1;
                            DebugWriter.WriteLog("SignPad_GetCommandResult(), Rx CMDID_GET_MULTI_SIGN_IMAGE_BASE64_DATA, talvoRiaWebSignEvent.Result = 'Failed'");
                            talvoRiaWebSignEvent.Result = "Failed";
                        }
                        else
                        {
                            talvoRiaWebSignEvent.Result = "Processing";
                        }
                        strResult = JsonConvert.SerializeObject(talvoRiaWebSignEvent);
                        break;
                    }

                ////=============== CMDID_DELETE_LOCAL_FILE=14.............
                case CommandEnum.CMDID_DELETE_LOCAL_FILE:
                    {
                        TALVORIAWebSignEvent talvoRiaWebSignEvent = new TALVORIAWebSignEvent();
                        talvoRiaWebSignEvent.Command = m_nLastSignPadCommandID;
                        // Reports the delete outcome once, then returns to "Processing".
                        if (m_nDeleteLocalFileResult == 1)
                        {
                            m_nDeleteLocalFileResult = -1;
                            DebugWriter.WriteLog("SignPad_GetCommandResult(), Rx CMDID_DELETE_LOCAL_FILE, talvoRiaWebSignEvent.Result = 'Success'");
                            talvoRiaWebSignEvent.Result = "Success";
                        }
                        else if (m_nDeleteLocalFileResult == 0)
                        {
                            m_nDeleteLocalFileResult = -1;
                            DebugWriter.WriteLog("SignPad_GetCommandResult(), Rx CMDID_DELETE_LOCAL_FILE, talvoRiaWebSignEvent.Result = 'Failed'");
                            talvoRiaWebSignEvent.Result = "Failed";
                        }
                        else
                        {
                            talvoRiaWebSignEvent.Result = "Processing";
                        }
                        strResult = JsonConvert.SerializeObject(talvoRiaWebSignEvent);
                        break;
                    }

                ////=============== CMDID_MULTI_SIGN_COMPLETED=13.............
                case CommandEnum.CMDID_MULTI_SIGN_COMPLETED:
                    {
                        TALVORIAWebSignEvent talvoRiaWebSignEvent = new TALVORIAWebSignEvent();
                        talvoRiaWebSignEvent.Command = m_nLastSignPadCommandID;
                        // Only ever set to 1 by its update method; the PDF from that update goes
                        // to the console reply rather than this one.
                        if (m_nGetMultiSignCompletedResult == 1)
                        {
                            m_nGetMultiSignCompletedResult = -1;
                            DebugWriter.WriteLog("SignPad_GetCommandResult(), Rx CMDID_MULTI_SIGN_COMPLETED, talvoRiaWebSignEvent.Result = 'Success'");
                            talvoRiaWebSignEvent.Result = "Success";
                        }
                        else if (m_nGetMultiSignCompletedResult == 0)
                        {
                            m_nGetMultiSignCompletedResult = -1;
                            DebugWriter.WriteLog("SignPad_GetCommandResult(), Rx CMDID_MULTI_SIGN_COMPLETED, talvoRiaWebSignEvent.Result = 'Failed'");
                            talvoRiaWebSignEvent.Result = "Failed";
                        }
                        else
                        {
                            talvoRiaWebSignEvent.Result = "Processing";
                        }
                        strResult = JsonConvert.SerializeObject(talvoRiaWebSignEvent);
                        break;
                    }

                // Reached before any sign-pad command is tracked or for an unhandled ID; it
                // returns Command COMMANDID_ERR.
                default:
                    TALVORIAWebSignEvent talvoRiaWebSignEventErr = new TALVORIAWebSignEvent();
                    talvoRiaWebSignEventErr.Command = CommandEnum.COMMANDID_ERR;
                    strResult = JsonConvert.SerializeObject(talvoRiaWebSignEventErr);
                    break;
            }

            DebugWriter.WriteLog("SignPad_GetCommandResult() - leave !");
            return strResult;
        }

        //update results....
        public static void Console_UpdateCommandResult_CMDID_INITIAL(bool bSignPadConnected)
        {
            DebugWriter.WriteLog("Console_UpdateCommandResult_CMDID_INITIAL() enter, bSignPadConnected = " + bSignPadConnected.ToString());

            if (bSignPadConnected)
            {
                m_nSignPadConnected = (int)SignPadConnectedStateEnum.SIGNPAD_CONNECTED;
            }
            else
            {
                m_nSignPadConnected = (int)SignPadConnectedStateEnum.SIGNPAD_DISCONNECTED;
            }
        }

        /// <summary>
        /// Marks the pad disconnected, which is the only state that lets the uninitial poll report
        /// "Success".
        /// </summary>
        public static void Console_UpdateCommandResult_CMDID_UNINITIAL()
        {
            DebugWriter.WriteLog("Console_UpdateCommandResult_CMDID_UNINITIAL() enter..");

            m_nSignPadConnected = (int)SignPadConnectedStateEnum.SIGNPAD_DISCONNECTED;
        }

        /// <summary>
        /// Error ID 0 means the page was pushed; any other value, for example 7, stores 0 (failed).
        /// </summary>
        public static void Console_UpdateCommandResult_CMDID_PUSH_WEBPAGE_TO_SIGNPAD(short sErrorId)
        {
            DebugWriter.WriteLog("Console_UpdateCommandResult_CMDID_PUSH_WEBPAGE_TO_SIGNPAD() enter, sErrorId = " + sErrorId.ToString());

            if (sErrorId == 0)
            {
                m_nGetPushWebPageToSignPadResult = 1;
            }
            else
            {
                m_nGetPushWebPageToSignPadResult = 0;
            }
        }

        public static void Console_UpdateCommandResult_CMDID_GET_VERSION(string strVersion)
        {
            // An empty or null version counts as failure, and the stored text is cleared to empty.
            DebugWriter.WriteLog("Console_UpdateCommandResult_CMDID_GET_VERSION() enter, strVersion = " + strVersion);

            if (!string.IsNullOrEmpty(strVersion))
            {
                m_strVersion = strVersion;
                m_nGetVersionResult = 1;
            }
            else
            {
                m_strVersion = string.Empty;
                m_nGetVersionResult = 0;
            }
        }

        public static void Console_UpdateCommandResult_CMDID_GET_SIGNPAD_ID(string strSignPadID)
        {
            DebugWriter.WriteLog("Console_UpdateCommandResult_CMDID_GET_SIGNPAD_ID() enter, strSignPadID = " + strSignPadID);

            // An empty or null ID counts as failure, so "Failed" always comes with an empty Data.
            if (!string.IsNullOrEmpty(strSignPadID))
            {
                m_strSignPadID = strSignPadID;
                m_nGetSignPadIDResult = 1;
            }
            else
            {
                m_strSignPadID = string.Empty;
                m_nGetSignPadIDResult = 0;
            }
        }

        /// <summary>
        /// Redirects the console poll to the push command with code 5. The next console poll
        /// returns "ExitWebPageDueToSignPadError" and wipes stored sign data, whatever the console
        /// last sent.
        /// </summary>
        public static void Console_UpdateCommandResult_SignPadDeviceError()
        {
            DebugWriter.WriteLog("Console_UpdateCommandResult_SignPadDeviceError() enter...");

            m_nLastConsoleCommandID = CommandEnum.CMDID_PUSH_WEBPAGE_TO_SIGNPAD;
            m_nGetPushWebPageToSignPadResult = 5;
        }

        public static void SignPad_UpdateCommandResult_CMDID_ENABLE_SIGNPAD_MOUSE(bool bEnableSignPadMouseResult)
        {
            DebugWriter.WriteLog("SignPad_UpdateCommandResult_CMDID_ENABLE_SIGNPAD_MOUSE() enter, bEnableSignPadMouseResult = " + bEnableSignPadMouseResult.ToString());

            if (bEnableSignPadMouseResult)
            {
                m_nGetEnableSignPadMouseResult = 1;
            }
            else
            {
                m_nGetEnableSignPadMouseResult = 0;
            }
        }

        /// <summary>
        /// Marks the sign-pad command done and switches the console to push result 2 with type
        /// SERVICE_REVIEWS. The next console poll then returns "ExitWebPage" with the score parsed
        /// earlier.
        /// </summary>
        public static void SignPad_UpdateCommandResult_CMDID_SERVICE_REVIEWS_COMPLETED()
        {
            DebugWriter.WriteLog("SignPad_UpdateCommandResult_CMDID_SERVICE_REVIEWS_COMPLETED() enter...");
            m_nGetServiceReviewsCompletedResult = 1;

            m_nLastConsoleCommandID = CommandEnum.CMDID_PUSH_WEBPAGE_TO_SIGNPAD;
            m_nGetPushWebPageToSignPadResult = 2; // Service Review Completed is Done, driver knows it...
            m_nPushWebPageType = (int)PushWebPageTypeEnum.SERVICE_REVIEWS;
        }

        public static void SignPad_UpdateCommandResult_CMDID_UPDATE_SIGN_CANVAS_INFO(bool bResult)
        {
            DebugWriter.WriteLog("SignPad_UpdateCommandResult_CMDID_UPDATE_SIGN_CANVAS_INFO() enter, bResult = " + bResult.ToString());

            // true becomes 1 and false becomes 0, replacing any earlier state, including 2 while
            // images are still queued.
            m_nGetUpdateSignCanvasInfoResult = bResult ? 1 : 0;
        }

        /// <summary>
        /// Overload that receives drawn sign data: a non-empty string is queued and the result set
        /// to 2 so polls start draining the queue. An empty string changes nothing.
        /// </summary>
        public static void SignPad_UpdateCommandResult_CMDID_UPDATE_SIGN_CANVAS_INFO(string strNewSignPNGBase64Data)
        {
            DebugWriter.WriteLog("SignPad_UpdateCommandResult_CMDID_UPDATE_SIGN_CANVAS_INFO() enter, strNewSignPNGBase64Data.Length = " + strNewSignPNGBase64Data.Length.ToString());

            if (!string.IsNullOrEmpty(strNewSignPNGBase64Data))
            {
                m_queueNewSignPNGBase64Data.Enqueue(strNewSignPNGBase64Data);
                m_nGetUpdateSignCanvasInfoResult = 2;
            }
        }

        public static void SignPad_UpdateCommandResult_CMDID_CLEAR_SIGN_CANVAS_DATA(short sErrorId)
        {
            DebugWriter.WriteLog("SignPad_UpdateCommandResult_CMDID_CLEAR_SIGN_CANVAS_DATA() enter, sErrorId = " + sErrorId.ToString());

            // Error ID 0 means cleared; any other value stores 0 (failed).
            if (sErrorId == 0)
            {
                m_nGetClearSignCanvasDataResult = 1;
            }
            else
            {
                m_nGetClearSignCanvasDataResult = 0;
            }
        }

        public static void SignPad_UpdateCommandResult_CMDID_GET_FINAL_SIGN_IMAGE_BASE64_DATA(string strFinalSignImageBase64Data)
        {
            string strMsg = String.Format("strFinalSignImageBase64Data.Legnth = {0}", strFinalSignImageBase64Data.Length);
            DebugWriter.WriteLog("SignPad_UpdateCommandResult_CMDID_GET_FINAL_SIGN_IMAGE_BASE64_DATA() enter, " + strMsg);

            // An empty image counts as failure and clears the stored image.
            if (!string.IsNullOrEmpty(strFinalSignImageBase64Data))
            {
                m_strFinalSignImageBase64Data = strFinalSignImageBase64Data;
                m_nGetFinalSignImageBase64DataResult = 1;
                DebugWriter.WriteLog("SignPad_UpdateCommandResult_CMDID_GET_FINAL_SIGN_IMAGE_BASE64_DATA(), set m_nGetFinalSignImageBase64DataResult = 1...");
            }
            else
            {
                m_strFinalSignImageBase64Data = string.Empty;
                m_nGetFinalSignImageBase64DataResult = 0;
                DebugWriter.WriteLog("SignPad_UpdateCommandResult_CMDID_GET_FINAL_SIGN_IMAGE_BASE64_DATA(), set m_nGetFinalSignImageBase64DataResult = 0 !");
            }

            // Tracks this command so the next sign-pad poll reports the final-image result.
            m_nLastSignPadCommandID = CommandEnum.CMDID_GET_FINAL_SIGN_IMAGE_BASE64_DATA;
        }

        public static void SignPad_UpdateCommandResult_CMDID_GET_SIGN_IMAGE_BASE64_DATA(string strSignImageBase64Data, string strPDFBase64Data,
            string strSignSVGImageBase64Data, string strSignFPFeatureBase64Data)
        {
            string strMsg = String.Format("strSignImageBase64Data.Legnth = {0},  strPDFBase64Data.Legnth = {1}, strSignSVGImageBase64Data.Legnth = {2}, strSignFPFeatureBase64Data.Legnth = {3}",
                strSignImageBase64Data.Length, strPDFBase64Data.Length, strSignSVGImageBase64Data.Length, strSignFPFeatureBase64Data.Length);
            DebugWriter.WriteLog("SignPad_UpdateCommandResult_CMDID_GET_SIGN_IMAGE_BASE64_DATA() enter, " + strMsg);

            // Only the PNG image string decides success. If it is non-empty, all four strings are
            // stored as given, even empty ones. If it is empty, all four are cleared, whatever the
            // other arguments hold.
            if (!string.IsNullOrEmpty(strSignImageBase64Data))
            {
                m_strSignImageBase64Data = strSignImageBase64Data;
                m_strPDFBase64Data = strPDFBase64Data;
                m_strSignSVGImageBase64Data = strSignSVGImageBase64Data; // save svg image data..
                m_strSignFPFeatureBase64Data = strSignFPFeatureBase64Data; // save FP feature data...
                m_nGetSignImageBase64DataResult = 1;
                DebugWriter.WriteLog("SignPad_UpdateCommandResult_CMDID_GET_SIGN_IMAGE_BASE64_DATA(), set m_nGetSignImageBase64DataResult = 1...");
            }
            else
            {
                m_strSignImageBase64Data = string.Empty;
                m_strPDFBase64Data = string.Empty;
                m_strSignSVGImageBase64Data = string.Empty;
                m_strSignFPFeatureBase64Data = string.Empty;
                m_nGetSignImageBase64DataResult = 0;
                DebugWriter.WriteLog("SignPad_UpdateCommandResult_CMDID_GET_SIGN_IMAGE_BASE64_DATA(), set m_nGetSignImageBase64DataResult = 0 !");
            }

            // Tracks this command so the next sign-pad poll reports the stored strings.
            m_nLastSignPadCommandID = CommandEnum.CMDID_GET_SIGN_IMAGE_BASE64_DATA;
        }

        /// <summary>
        /// Completes the single-sign flow on both sides: the sign-pad poll gets "Success" once, and
        /// the console poll is switched to push result 3 with type SIGN_COMPLETION. That console
        /// poll builds its payload from the flags set by the sign-completed command and the strings
        /// from the sign-image update.
        /// </summary>
        public static void SignPad_UpdateCommandResult_CMDID_SIGN_COMPLETED()
        {
            DebugWriter.WriteLog("SignPad_UpdateCommandResult_CMDID_SIGN_COMPLETED() enter...");

            m_nLastSignPadCommandID = CommandEnum.CMDID_SIGN_COMPLETED;
            m_nGetSignCompletedResult = 1;

            m_nLastConsoleCommandID = CommandEnum.CMDID_PUSH_WEBPAGE_TO_SIGNPAD;
            m_nGetPushWebPageToSignPadResult = 3; // Sign Completed is Done, driver knows it...
            m_nPushWebPageType = (int)PushWebPageTypeEnum.SIGN_COMPLETION;
        }

        /// <summary>
        /// Stores the three strings in the slot chosen by the last accepted multi sign-image
        /// command. m_nSaveMultiSignImageID must be 1..3 here, which SignPad_Command ensures before
        /// it posts.
        /// </summary>
        public static void SignPad_UpdateCommandResult_CMDID_GET_MULTI_SIGN_IMAGE_BASE64_DATA(string strSignImageBase64Data,
            string strSignSVGImageBase64Data, string strSignFPFeatureBase64Data)
        {
            string strMsg = string.Format("strSignImageBase64Data.Legnth = {0}, strSignSVGImageBase64Data.Legnth = {1}, strSignFPFeatureBase64Data.Legnth = {2}",
                strSignImageBase64Data.Length, strSignSVGImageBase64Data.Length, strSignFPFeatureBase64Data.Length);
            DebugWriter.WriteLog("SignPad_UpdateCommandResult_CMDID_GET_MULTI_SIGN_IMAGE_BASE64_DATA() enter, " + strMsg);
            DebugWriter.WriteLog("SignPad_UpdateCommandResult_CMDID_GET_MULTI_SIGN_IMAGE_BASE64_DATA(), m_nSaveMultiSignImageID = " + m_nSaveMultiSignImageID.ToString());

            // Only the image string decides success. On failure the slot's three entries are
            // emptied, so a stale image from that slot cannot be returned.
            if (!string.IsNullOrEmpty(strSignImageBase64Data))
            {
                m_strMultiSignImageBase64DataList[m_nSaveMultiSignImageID - 1] = strSignImageBase64Data;
                m_strMultiSignSVGImageBase64DataList[m_nSaveMultiSignImageID - 1] = strSignSVGImageBase64Data; // save svg image data...
                m_strMultiSignFPFeatureBase64DataList[m_nSaveMultiSignImageID - 1] = strSignFPFeatureBase64Data; // save FP Feature data...
                m_nGetMultiSignImageBase64DataResult = 1;
            }
            else
            {
                m_strMultiSignImageBase64DataList[m_nSaveMultiSignImageID - 1] = string.Empty;
                m_strMultiSignSVGImageBase64DataList[m_nSaveMultiSignImageID - 1] = string.Empty;
                m_strMultiSignFPFeatureBase64DataList[m_nSaveMultiSignImageID - 1] = string.Empty;
                m_nGetMultiSignImageBase64DataResult = 0;
            }

            m_nLastSignPadCommandID = CommandEnum.CMDID_GET_MULTI_SIGN_IMAGE_BASE64_DATA;
        }

        public static void SignPad_UpdateCommandResult_CMDID_DELETE_LOCAL_FILE(bool bResult)
        {
            DebugWriter.WriteLog("SignPad_UpdateCommandResult_CMDID_DELETE_LOCAL_FILE() enter, bResult = " + bResult.ToString());
            // true becomes 1 and false becomes 0 for the next delete-file poll.
            m_nDeleteLocalFileResult = bResult ? 1 : 0; // delete local file function is done!!
        }

        /// <summary>
        /// Stores the PDF for the multi-sign console payload and switches the console poll to push
        /// result 4 with type MULTI_SIGN. The PDF is sent only if the multi-sign-completed command
        /// set m_bReturnPDFBase64Data.
        /// </summary>
        public static void SignPad_UpdateCommandResult_CMDID_MULTI_SIGN_COMPLETED(string strPDFBase64Data)
        {
            string strMsg = string.Format("strPDFBase64Data.Legnth = {0}", strPDFBase64Data.Length);
            DebugWriter.WriteLog("SignPad_UpdateCommandResult_CMDID_MULTI_SIGN_COMPLETED() enter, " + strMsg);

            m_nLastSignPadCommandID = CommandEnum.CMDID_MULTI_SIGN_COMPLETED;
            m_nGetMultiSignCompletedResult = 1;

            // A null or empty argument leaves the shared PDF string empty, so the console's Data2
            // is empty too.
            if (!string.IsNullOrEmpty(strPDFBase64Data))
            {
                m_strPDFBase64Data = strPDFBase64Data;
            }
            else
            {
                m_strPDFBase64Data = string.Empty;
            }

            m_nLastConsoleCommandID = CommandEnum.CMDID_PUSH_WEBPAGE_TO_SIGNPAD;
            m_nGetPushWebPageToSignPadResult = 4; // multi-sign Completed is Done, driver knows it...
            m_nPushWebPageType = (int)PushWebPageTypeEnum.MULTI_SIGN;
        }
    }
}
