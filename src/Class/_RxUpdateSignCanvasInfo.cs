using System.Windows;

namespace DaldaZo.Class
{
    // {"Command": n, "Data": {"ID": n, "PenWidthLevel": n, "PenStyle": n, "LeftTopPosition": "x,y", "Width": n, "Height": n}}
    public class _RxUpdateSignCanvasInfo
    {
        public int Command { get; set; }
        public _SignCanvasInfo Data { get; set; }

        public class _SignCanvasInfo
        {
            public int ID { get; set; }
            public int PenWidthLevel { get; set; }
            public int PenStyle { get; set; }
            public Point LeftTopPosition { get; set; }
            public int Width { get; set; }
            public int Height { get; set; }
        }
    }
}
