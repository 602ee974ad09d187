/*
 * Parsed form of a page command whose payload is one string.
 */
namespace DaldaZo.Class
{
    // {"Command": n, "Data": "..."}
    public class _RxBasicInfo
    {
        public int Command { get; set; }
        public string Data { get; set; }
    }
}
