/*
 * Parsed form of the console page's request to push a page to the sign pad, given by its type and
 * url.
 */
namespace DaldaZo.Class
{
    // {"Command": n, "Data": {"type": n, "url": "..."}}
    public class _RxPushWebPageToSignPadInfo
    {
        public int Command { get; set; }
        public _PushWebPageInfo Data { get; set; }

        public class _PushWebPageInfo
        {
            public int type { get; set; }
            public string url { get; set; }
        }
    }
}
