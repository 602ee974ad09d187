/*
 * Command echoes the command id. Result holds a status word such as Success, Failed, Processing or
 * NewSignData. The numbered Data fields carry payloads whose meaning depends on the command, such
 * as base64 PDF, PNG, SVG or FP feature data.
 */
namespace DaldaZo.Class
{
    // The result that Console_GetCommandResult / SignPad_GetCommandResult send back to the web pages as JSON.
    public class TALVORIAWebSignEvent
    {
        public int Command { get; set; }
        public string Result { get; set; }
        public string Data { get; set; }
        public string Data2 { get; set; }
        public string Data3 { get; set; }
        public string Data4 { get; set; }
        public string Data5 { get; set; }
        public string Data6 { get; set; }
        public string Data7 { get; set; }
        public string Data8 { get; set; }
        public string Data9 { get; set; }
        public string Data10 { get; set; }
        public string Data11 { get; set; }
        public string Data12 { get; set; }
    }
}
