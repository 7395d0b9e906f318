// Stand-in for the configuration-explorer host: exports a view factory under its view id.
using System;
using System.ComponentModel.Composition;

namespace NationalInstruments.Internal.MAX.Interop
{
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class ExportViewFactoryAttribute : ExportAttribute
    {
        public ExportViewFactoryAttribute(string viewId) : base(typeof(IViewFactory))
        {
            ViewId = viewId;
        }

        public string ViewId { get; }
    }
}
