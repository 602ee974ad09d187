namespace DaldaZo.Class
{
    // Data: return PDF base64 data, Data2: return sign image base64 data, Data3: sign id
    public class _RxSignCompletedInfo
    {
        public int Command { get; set; }
        public string Data { get; set; }
        public string Data2 { get; set; }
        public string Data3 { get; set; }
    }
}
