/*
 * List-view window message numbers; both style messages sit just above First.
 */
namespace NavCreator
{
    public enum ListViewMessages : int
    {
        First = 4096,
        SetExtendedStyle = 4150,
        GetExtendedStyle = 4151,
    }
}
