using System;
using NationalInstruments.Internal.MAX.Interop;
using NationalInstruments.Config.TimeConfig.Models;
using NationalInstruments.Internal.SystemApi;
using System.Windows;

namespace NationalInstruments.Config.TimeConfig
{
    /// <summary>
    /// The attribute registers this factory under ViewId, so the same GUID ties the export to the
    /// UIItem built in CreateView.
    /// </summary>
    [ExportViewFactoryAttribute(ViewId)]
    public class TimeSettingsViewFactory : IViewFactory
    {
        //******************************************VIEW*******************************

        //The GUID of this view UI.
        public const string ViewId = "{077138C6-2A7F-4C3C-9BEF-581E8B0DDC72}";

        public UIElement CreateView(object itemUI, IViewSite site)
        {
              // The view, its model and the UI item are created fresh on each call, so each opened
              // page holds its own state.
              var view = new TimeConfigPage(new TimeSettingsModel(new UIItem(itemUI, new Guid(ViewId))));
            //Register to allow more advanced scenarios (e.g. requiredn for view to handle remote settings),
            //but not required for simple scenarios.
            view.RegisterViewSite(site);
            return view;
        }
    }
}
