/*
 * Declares an empty public class with no members or behavior.
 */
namespace AlvoNo.SmartBrowser.Mui
{
    public class SmartBrowserMuiHack
    {
    }
}
