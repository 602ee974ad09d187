/*
 * Parsed image request carrying a PDF flag and the horizontal and vertical crop margins.
 */
namespace DaldaZo.Class
{
    public class _RxSaveImageInfo
    {
        public int Command { get; set; }
        public bool EnableCurrentWebPageSavedAsPDFBase64Data { get; set; }
        public int CropImageHorizontalMargin { get; set; }
        public int CropImageVerticalMargin { get; set; }
    }
}
