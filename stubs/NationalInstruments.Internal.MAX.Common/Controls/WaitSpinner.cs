// Stand-in for the configuration-explorer host: a busy indicator.
using System.Windows.Controls;

namespace NationalInstruments.Internal.MAX.Controls
{
    public class WaitSpinner : Control
    {
    }
}
