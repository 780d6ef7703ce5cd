/*
 * Severity levels from lowest to highest; Log.Allowed relies on this order.
 */
namespace Briraria.Logging
{
    public enum TraceLevel
    {
        Verbose,
        Information,
        Warning,
        Error
    }
}
