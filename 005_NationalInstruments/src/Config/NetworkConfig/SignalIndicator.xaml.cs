/*
 * Shows an integer level as five bars: setting Value runs a change callback that gives each bar
 * the active or inactive style from the control's resources, by comparing the level to that bar's
 * threshold.
 */
using System.Windows;
using System.Windows.Controls;

namespace NationalInstruments.Config.NetworkConfig
{
	public partial class SignalIndicator : UserControl
	{
		public int Value
		{
			get
			{
				return (int)base.GetValue(SignalIndicator.ValueProperty);
			}
			set
			{
				base.SetValue(SignalIndicator.ValueProperty, value);
			}
		}

		/// <summary>
		/// Each bar N turns active only when the level is above 20*(N-1); a level of 50 lights Bar1
		/// to Bar3 and leaves Bar4 and Bar5 inactive.
		/// </summary>
		public static void OnValuePropertyChanged(object source, DependencyPropertyChangedEventArgs e)
		{
			SignalIndicator signalIndicator = (SignalIndicator)source;
			int inputSignalLevel = (int)e.NewValue;
			Style inactiveBarStyle = signalIndicator.Resources["InactiveBarStyle"] as Style;
			Style activeBarStyle = signalIndicator.Resources["ActiveBarStyle"] as Style;
			// Zero and negative levels leave every bar inactive.
			if (inputSignalLevel <= 0)
			{
				signalIndicator.Bar1.Style = inactiveBarStyle;
			}
			else
			{
				signalIndicator.Bar1.Style = activeBarStyle;
			}
			if (inputSignalLevel <= 20)
			{
				signalIndicator.Bar2.Style = inactiveBarStyle;
			}
			else
			{
				signalIndicator.Bar2.Style = activeBarStyle;
			}
			if (inputSignalLevel <= 40)
			{
				signalIndicator.Bar3.Style = inactiveBarStyle;
			}
			else
			{
				signalIndicator.Bar3.Style = activeBarStyle;
			}
			if (inputSignalLevel <= 60)
			{
				signalIndicator.Bar4.Style = inactiveBarStyle;
			}
			else
			{
				signalIndicator.Bar4.Style = activeBarStyle;
			}
			if (inputSignalLevel <= 80)
			{
				signalIndicator.Bar5.Style = inactiveBarStyle;
				return;
			}
			signalIndicator.Bar5.Style = activeBarStyle;
		}

		public SignalIndicator()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Registers Value with a default of 100, which is above every threshold, and wires up the
		/// change callback.
		/// </summary>
		public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(int), typeof(SignalIndicator), new PropertyMetadata(100, new PropertyChangedCallback(SignalIndicator.OnValuePropertyChanged)));
	}
}
