// Stand-in for the configuration-explorer host: what a page exports so the host can create its view.
using System.Windows;

namespace NationalInstruments.Internal.MAX.Interop
{
    public interface IViewFactory
    {
        UIElement CreateView(object itemUI, IViewSite site);
    }
}
