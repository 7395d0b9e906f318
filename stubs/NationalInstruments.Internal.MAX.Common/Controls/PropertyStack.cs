// Stand-in for the configuration-explorer host: a stack of PropertyRows that reports which row
// the mouse enters.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace NationalInstruments.Internal.MAX.Controls
{
    public class PropertyStack : ItemsControl
    {
        public event EventHandler<PropertyHoverEventArgs> MouseEnterProperty;

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is PropertyRow;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new PropertyRow();
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            var row = (PropertyRow)element;
            row.MouseEnter -= Row_MouseEnter;
            row.MouseEnter += Row_MouseEnter;
        }

        private void Row_MouseEnter(object sender, MouseEventArgs e)
        {
            MouseEnterProperty?.Invoke(this, new PropertyHoverEventArgs(((PropertyRow)sender).PropertyName));
        }
    }
}
