namespace DaldaZo.Class
{
    // Data: return PDF base64 data, Data2..Data4: return sign image 1..3 base64 data, Data5: sign id
    public class _RxMultiSignCompletedInfo
    {
        public int Command { get; set; }
        public bool EnableCurrentWebPageSavedAsPDFBase64Data { get; set; }
        public string Data { get; set; }
        public string Data2 { get; set; }
        public string Data3 { get; set; }
        public string Data4 { get; set; }
        public string Data5 { get; set; }
    }
}
