/*
 * Kinds of pushed sign pad page; completion results carry this number as text.
 */
namespace DaldaZo.Class
{
    public enum PushWebPageTypeEnum
    {
        UNKNOWN = 0,
        SIGN_COMPLETION = 1,
        MULTI_SIGN = 2,
        SERVICE_REVIEWS = 3
    }
}
