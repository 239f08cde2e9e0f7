/*
 * Two values marking which testament a BookInfo belongs to.
 */
namespace Viewer
{
    public enum Testament
    {
        Old,
        New
    }
}
