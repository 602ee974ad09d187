namespace DaldaZo.Class
{
    // Command ids of the console and sign pad web pages; both share one number space,
    // since the main window is told only the number (wParam of messages 1124/1125/1126).
    public class CommandEnum
    {
        public const int COMMANDID_ERR = -1;
        public const int COMMANDID_NONE = 0;

        // console web page...
        public const int CMDID_INITIAL = 1;
        public const int CMDID_UNINITIAL = 2;
        public const int CMDID_PUSH_WEBPAGE_TO_SIGNPAD = 3;
        public const int CMDID_GET_VERSION = 4;
        public const int CMDID_GET_SIGNPAD_ID = 8;
        public const int CMDID_CLOSE_PUSH_WEBPAGE_TYPE_SIGN = 15;
        public const int CMDID_CLOSE_PUSH_WEBPAGE_TYPE_MULTI_SIGN = 17;
        public const int CMDID_SEND_MSG_FROM_CONSOLE_WEBPAGE = 18;

        // sign pad web page...
        public const int CMDID_SIGN_COMPLETED = 5;
        public const int CMDID_SERVICE_REVIEWS_COMPLETED = 6;
        public const int CMDID_UPDATE_SIGN_CANVAS_INFO = 7;
        public const int CMDID_ENABLE_SIGNPAD_MOUSE = 9;
        public const int CMDID_CLEAR_SIGN_CANVAS_DATA = 10;
        public const int CMDID_GET_SIGN_IMAGE_BASE64_DATA = 11;
        public const int CMDID_GET_MULTI_SIGN_IMAGE_BASE64_DATA = 12;
        public const int CMDID_MULTI_SIGN_COMPLETED = 13;
        public const int CMDID_DELETE_LOCAL_FILE = 14;
        public const int CMDID_GET_FINAL_SIGN_IMAGE_BASE64_DATA = 16;
        public const int CMDID_SEND_MSG_FROM_SIGNPAD_WEBPAGE = 19;
    }
}
