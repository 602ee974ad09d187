/*
 * Shows a pushed web page with an ink canvas in a popup over it, and turns the collected strokes
 * into base64 outputs: PNG, SVG, serialized ink, and the page as PDF. UpdateSignCanvas must run
 * before anything can be signed, since it places, sizes and opens the popup. GetSignImageRect
 * decides the image bounds for both PNG and SVG, and the crop margins and the PDF flag come from
 * SignObjManager's static fields. Each finished stroke also sends a fresh uncropped PNG to
 * SignObjManager as new sign data.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DaldaZo.Class;

namespace DaldaZo
{
    // The page pushed to the sign pad, full screen, with the sign canvas over it.
    public partial class SignPadWindow : Window
    {
        private string m_strURL;

        /// <summary>
        /// The URL is kept until Window_Loaded, when the web view exists and can be navigated.
        /// </summary>
        public SignPadWindow(string strURL)
        {
            InitializeComponent();
            m_strURL = strURL;
        }

        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {
            await SignObj.Navigate(webView, m_strURL);
        }

        public void UpdateSignCanvas(_RxUpdateSignCanvasInfo._SignCanvasInfo signCanvasInfo)
        {
            // The position becomes the popup's offsets; for example, LeftTopPosition 100,200 sets
            // the horizontal offset to 100 and the vertical offset to 200.
            popupSignCanvas.HorizontalOffset = signCanvasInfo.LeftTopPosition.X;
            popupSignCanvas.VerticalOffset = signCanvasInfo.LeftTopPosition.Y;
            inkCanvas.Width = signCanvasInfo.Width;
            inkCanvas.Height = signCanvasInfo.Height;

            // pen width level 1..10; pen style 1: an even line, 2: a line that follows the pen's pressure
            inkCanvas.DefaultDrawingAttributes.Width = Math.Max(1, Math.Min(10, signCanvasInfo.PenWidthLevel));
            // Height equals the clamped width; for example, level 0 gives 1 and level 15 gives 10.
            inkCanvas.DefaultDrawingAttributes.Height = inkCanvas.DefaultDrawingAttributes.Width;
            // Pen style 1 or lower ignores pressure; any style of 2 or more follows it.
            inkCanvas.DefaultDrawingAttributes.IgnorePressure = signCanvasInfo.PenStyle < 2;

            // The canvas stays hidden until the first update opens the popup.
            popupSignCanvas.IsOpen = true;
        }

        private void InkCanvas_StrokeCollected(object sender, InkCanvasStrokeCollectedEventArgs e)
        {
            // Every finished stroke sends the whole canvas as an unstamped PNG; the tests show
            // such data come out one per poll, in order.
            SignObjManager.SignPad_UpdateCommandResult_CMDID_UPDATE_SIGN_CANVAS_INFO(GetSignImagePNGBase64(false, false));
        }

        // the whole canvas, or the ink's bounds widened by the crop margins; empty while there is no ink
        private Rect GetSignImageRect(bool bCrop)
        {
            // With no strokes the rect is empty, and both image methods then return an empty
            // string.
            if (inkCanvas.Strokes.Count == 0)
            {
                return Rect.Empty;
            }

            // The canvas's own rectangle, which bounds both the uncropped and the cropped result.
            Rect rcCanvas = new Rect(0, 0, inkCanvas.Width, inkCanvas.Height);
            if (!bCrop)
            {
                return rcCanvas;
            }

            // Example: ink bounds of x 40, y 30, width 100, height 50 with margins 10 and 5
            // inflate to x 30, y 25, width 120, height 60, and the result is then clipped to the
            // canvas.
            Rect rcSign = inkCanvas.Strokes.GetBounds();
            rcSign.Inflate(SignObjManager.m_nCropImageHorizontalMargin, SignObjManager.m_nCropImageVerticalMargin);
            // If the intersection is empty the rect becomes Rect.Empty, which callers treat as no
            // image.
            rcSign.Intersect(rcCanvas);
            return rcSign;
        }

        public string GetSignImagePNGBase64(bool bCrop, bool bDateTime)
        {
            Rect rc = GetSignImageRect(bCrop);
            // A rect under one unit wide or high also gives an empty string, so no zero-size
            // bitmap is created.
            if (rc.IsEmpty || rc.Width < 1 || rc.Height < 1)
            {
                return string.Empty;
            }

            DrawingVisual visual = new DrawingVisual();
            using (DrawingContext dc = visual.RenderOpen())
            {
                // Shifting by the rect's origin puts its top left at the bitmap's 0,0, so the
                // cropped region fills the image.
                dc.PushTransform(new TranslateTransform(-rc.X, -rc.Y));
                inkCanvas.Strokes.Draw(dc);
                if (bDateTime)
                {
                    // The stamp is black Arial at size 12, in local time, and is aligned to the
                    // bottom right inside the rect.
                    FormattedText text = new FormattedText(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"), CultureInfo.CurrentCulture,
                        FlowDirection.LeftToRight, new Typeface("Arial"), 12, Brushes.Black, 1.0);
                    dc.DrawText(text, new Point(rc.Right - text.Width, rc.Bottom - text.Height));
                }
            }

            // Sizes round up; for example, a 120.4 by 60 rect gives a 121 by 60 pixel bitmap,
            // since at 96 DPI one unit is one pixel.
            RenderTargetBitmap bitmap = new RenderTargetBitmap((int)Math.Ceiling(rc.Width), (int)Math.Ceiling(rc.Height), 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(visual);
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            using (MemoryStream ms = new MemoryStream())
            {
                encoder.Save(ms);
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        // the strokes within the cropped image's bounds, as SVG
        public string GetSignSVGBase64()
        {
            // The SVG always uses the cropped rect, whatever bounds the PNG was given.
            Rect rc = GetSignImageRect(true);
            if (rc.IsEmpty)
            {
                return string.Empty;
            }

            StringBuilder sb = new StringBuilder();
            // The viewBox starts at the rect's origin, so stroke points stay in canvas
            // coordinates; for example, rect 30,25,120,60 gives viewBox "30 25 120 60". The
            // invariant culture keeps decimal points as dots.
            sb.AppendFormat(CultureInfo.InvariantCulture, "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"{0}\" height=\"{1}\" viewBox=\"{2} {3} {0} {1}\">",
                rc.Width, rc.Height, rc.X, rc.Y);
            // Each stroke is written with all of its points, and the viewBox limits what is
            // displayed.
            foreach (Stroke stroke in inkCanvas.Strokes)
            {
                Color color = stroke.DrawingAttributes.Color;
                // The colour is written as #RRGGBB with alpha dropped; the stroke width is the
                // stroke's drawing width.
                sb.AppendFormat(CultureInfo.InvariantCulture, "<path fill=\"none\" stroke=\"#{0:X2}{1:X2}{2:X2}\" stroke-width=\"{3}\" stroke-linecap=\"round\" stroke-linejoin=\"round\" d=\"",
                    color.R, color.G, color.B, stroke.DrawingAttributes.Width);
                for (int i = 0; i < stroke.StylusPoints.Count; i++)
                {
                    // The first point is a move and each later point is a straight line to it, so
                    // pressure is not written.
                    sb.AppendFormat(CultureInfo.InvariantCulture, "{0}{1} {2} ", i == 0 ? "M" : "L", stroke.StylusPoints[i].X, stroke.StylusPoints[i].Y);
                }
                sb.Append("\"/>");
            }
            sb.Append("</svg>");
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(sb.ToString()));
        }

        // FP feature data: the strokes' pen data (ink serialized format)
        public string GetSignFPFeatureBase64()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // Saves the strokes in the ink serialized format, which keeps their points and
                // drawing attributes.
                inkCanvas.Strokes.Save(ms);
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        // the pushed page as PDF, when the sign pad page asked for it
        public async Task<string> GetWebPagePDFBase64()
        {
            // When the page did not ask for a PDF, the PDF field comes back empty.
            if (!SignObjManager.m_bEnableCurrentWebPageSavedAsPDFBase64Data)
            {
                return string.Empty;
            }

            // A fresh GUID file name in the temp folder keeps separate requests from sharing a
            // file.
            string strPDFFilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".pdf");
            // PrintToPdfAsync reports failure as false, which gives an empty string.
            if (!await webView.CoreWebView2.PrintToPdfAsync(strPDFFilePath))
            {
                return string.Empty;
            }

            string strPDFBase64Data = Convert.ToBase64String(File.ReadAllBytes(strPDFFilePath));
            // The temporary file is removed once its bytes are read.
            File.Delete(strPDFFilePath);
            return strPDFBase64Data;
        }
    }
}
