// Stand-in for the configuration-explorer host: the container of a page's warning banner.
using System.Windows.Controls;

namespace NationalInstruments.Internal.MAX.Controls
{
    public class ExpandableContentControl : ContentControl
    {
    }
}
