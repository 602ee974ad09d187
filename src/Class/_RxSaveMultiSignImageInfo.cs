/*
 * Parsed multi sign image request with a sign ID, crop margins and a flag for stamping the date
 * and time.
 */
namespace DaldaZo.Class
{
    public class _RxSaveMultiSignImageInfo
    {
        public int Command { get; set; }
        public int ID { get; set; }
        public int CropImageHorizontalMargin { get; set; }
        public int CropImageVerticalMargin { get; set; }
        public bool EnableDateTimeInfo { get; set; }
    }
}
