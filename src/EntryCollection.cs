/*
 * An Entry list that raises change notifications for bound views.
 */
using System.Collections.ObjectModel;

namespace Viewer
{
    internal class EntryCollection : ObservableCollection<Entry>
    {
    }
}
