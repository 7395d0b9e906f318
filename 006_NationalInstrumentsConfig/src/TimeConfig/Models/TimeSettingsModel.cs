/*
 * Backs the date and time page for one target, reading the target's current time, time offset and
 * time zone code into a property bag on a background refresh. It keeps only the difference between
 * the target clock and the local clock, and a one-second DispatcherTimer re-raises CurrentTime so
 * the shown clock ticks without further queries. Edits to date, time, zone or DST go straight into
 * the same bag and mark the page dirty through the UIItem, and Save pushes that bag back.
 * OnPermissionsChanged must run first, because Revert only loads when CanRead is true; each load
 * ends by raising RevertCompleted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Threading;
using NationalInstruments;
using NationalInstruments.Internal.MAX.ObjectModel;
using NationalInstruments.Internal.MAX.Interop;
using NationalInstruments.Internal.SystemApi;

namespace NationalInstruments.Config.TimeConfig.Models
{
	/// <summary>
	/// Model for the Date & Time settings dialog page
	/// </summary>
	public class TimeSettingsModel : Disposable, INotifyPropertyChanged
	{
		/// <summary>
		/// The three tags requested together in one background populate by GetTimeSettings and read
		/// back in GetTimeAttributesCallback.
		/// </summary>
		private static readonly AttributeTag[] _timeAttributeTags = new AttributeTag[]
		{
			Constants.SystemAttribute.CurrentTime,
			Constants.SystemAttribute.CurrentTimeOffset,
			Constants.SystemAttribute.TimeZone
		};

		/// <summary>
		/// Fetched from the UIItem on the first connected load and reused afterwards; while it is
		/// null, the setters change only the displayed values and write nothing.
		/// </summary>
		private PropertyBag _bag;
		/// <summary>
		/// Target clock minus local clock, so CurrentTime can be computed as Now plus this delta;
		/// for example, a target at 10:00:05 and a local clock at 10:00:00 give 5 seconds.
		/// </summary>
		private TimeSpan _timeDelta;
		/// <summary>
		/// Target local time captured at load: the UTC attribute plus the offset. Its date part is
		/// used when the time-of-day is edited.
		/// </summary>
		private DateTime _currentDate;
		/// <summary>
		/// Offset read from CurrentTimeOffset as seconds; it is added when reading and subtracted
		/// when writing, converting between displayed local time and the UTC attribute.
		/// </summary>
		private TimeSpan _offsetTS;
		private DispatcherTimer _timer;
		private List<TimeZone> _timeZones;
		private TimeZone _currentTimeZone;
		private bool _isDST;
		private bool _isDirty;
		private bool _isDateTimeSupported;
		/// <summary>
		/// Stays null until TryGetPermissions succeeds; Revert treats null the same as false.
		/// </summary>
		private bool? _canRead;
		private bool _canWrite;
		private Dictionary<string, string> _controlHelpPaths = new Dictionary<string, string>();
		private UIItem _uiItem;

		public TimeSettingsModel(UIItem uiItem)
		{
			// IsDirty only notifies the UIItem when the value changes, so starting true also makes
			// the first load's IsDirty = false reach the view.
			_isDirty = true; //Need this to be true to enable the Revert button
			// Remains true until a load completes with its search step succeeding.
			IsUnavailable = true;

			_uiItem = uiItem;
			PopulateTimezoneList();
			InitializeContextHelp();
		}

        public UIItem Item { get { return _uiItem; } }

        #region Properties

		/// <summary>
		/// Gets the product name of the selected device.
		/// </summary>
		public string DeviceName { get { return (string)_bag.GetPropertyOrDefault(AttributeTag.DriverUserAlias0, string.Empty); } }

		public bool IsUnavailable { get; private set; }

		public bool IsDateTimeSupported
		{
			get { return _isDateTimeSupported; }
			// Starts or stops the one-second tick. The timer is created on first enable and reused
			// afterwards, and CurrentTime is raised so the view switches between the ticking value
			// and the default value.
			private set
			{
				if (value == _isDateTimeSupported)
				{
					return;
				}

				_isDateTimeSupported = value;

				if (_isDateTimeSupported)
				{
					if (_timer == null)
					{
						_timer = new DispatcherTimer();
						_timer.Interval = TimeSpan.FromSeconds(1);
						_timer.Tick += OnTimerTick;
					}

					_timer.Start();
				}
				else
				{
					if (_timer != null)
					{
						_timer.Stop();
					}
				}

				OnPropertyChanged("CurrentTime");
			}
		}

		public TimeZone CurrentTimeZone
		{
			get { return _currentTimeZone; }
			// Both the zone and the DST setters go through one helper, because the code sent to
			// the target depends on both values.
			set { _currentTimeZone = value; UpdateBagTimezoneAndDST(); IsDirty = true; }
		}

		public bool IsDST
		{
			get { return _isDST; }
			set { _isDST = value; UpdateBagTimezoneAndDST(); IsDirty = true; }
		}

		public DateTime CurrentTime
		{
			get
			{
				if (IsDateTimeSupported)
				{
					// Recomputed on every tick from the stored delta; for a 5-second delta and a
					// local time of 12:00:00 this returns 12:00:05.
					return System.DateTime.Now + _timeDelta;
				}
				else
				{
					// Returns the default DateTime, which equals DateTime.MinValue, so if this
					// value is written back through the setter, the setter resumes the clock.
					return new DateTime();
				}
			}
			set
			{
				// Check for min value, which indicates that we should just resume the clock
				if (value == DateTime.MinValue)
				{
					ResumeClockUpdate();
					OnPropertyChanged("CurrentTime");
					return;
				}

				// Only the time-of-day of value is used; the date comes from _currentDate. For an
				// offset of 3600 s, an entry of 14:30:00 is stored as 13:30:00 UTC, and before
				// 01:00 it falls on the previous day.
				_timeDelta = value - System.DateTime.Now;
				// Marked Utc before the offset is removed; after the subtraction on the next line
				// it matches the UTC attribute that was read in.
				DateTime newDateTime = new DateTime(_currentDate.Year, _currentDate.Month, _currentDate.Day, value.Hour, value.Minute, value.Second, DateTimeKind.Utc);
				newDateTime -= _offsetTS;
				if (_bag != null)
					_bag.SetProperty(Constants.SystemAttribute.CurrentTime, newDateTime, true);
				IsDirty = true;
			}
		}
		public DateTime CurrentDate
		{
			get
			{
				return _currentDate;
			}
			set
			{
				_currentDate = value;
				// Takes the live time-of-day from CurrentTime, which is 00:00:00 when date and
				// time are unsupported.
				DateTime t = CurrentTime;
				DateTime newDateTime = new DateTime(value.Year, value.Month, value.Day, t.Hour, t.Minute, t.Second, DateTimeKind.Utc);
				newDateTime -= _offsetTS;
				if (_bag != null)
					_bag.SetProperty(Constants.SystemAttribute.CurrentTime, newDateTime, true);
				IsDirty = true;
			}
		}

		public IReadOnlyList<TimeZone> TimeZones
		{
			get { return _timeZones; }
		}

		public bool? CanRead { get { return _canRead; } }
		public bool CanWrite { get { return _canWrite; } }

		public bool IsDirty
		{
			get { return _isDirty; }
			private set
			{
				// Forwards to the UIItem only on an actual change, so repeated sets do not resend
				// the dirty state.
				if (value != _isDirty)
				{
					_isDirty = value;
					_uiItem.SetViewIsDirty(_isDirty);
				}
			}
		}

		/// <summary>
		/// Writes the zone's DST code when IsDST is set and its standard code otherwise; for the
		/// PST8 entry that means PST8PDT or PST8.
		/// </summary>
		private void UpdateBagTimezoneAndDST()
		{
			if (_bag == null)
				return;

			if (_isDST)
			{
				_bag.SetProperty(Constants.SystemAttribute.TimeZone, _currentTimeZone.CodeDST, true);
				return;
			}
			_bag.SetProperty(Constants.SystemAttribute.TimeZone, _currentTimeZone.Code, true);
		}
		#endregion Properties

		#region Event Handlers
		public event EventHandler<RevertCompletedEventArgs> RevertCompleted;
		#endregion Event Handlers

		#region Resource Disposal

		/// <summary>
		/// Dispose of managed resources.
		/// </summary>
		protected override void DisposeManagedResources()
		{
			// Dispose items that get created as part of UIItem.Initialize and are therefore owned by the view.
			// Items like itemPropertyBags are owned by UIItem so they should not be disposed of here.
			_uiItem.Dispose();
			// Cleared after disposal, so the model can no longer reach the target.
			_uiItem = null;
		}
		#endregion Resource Disposal

		#region Internal Methods

		/// <summary>
		/// Cause the UI to load current date and time settings of the target.
		/// </summary>
		private void GetTimeSettings()
		{
			// Returns without raising RevertCompleted, so a listener waiting for completion gets
			// no event in these two states.
			if (_uiItem.IsRefreshInProgress() ||
				_uiItem.GetSystemWebServerStatus() == SystemWebServerStatus.Initializing)
				return;

			if (!_uiItem.IsTargetConnected() || _uiItem.GetLastWorkingTargetHost() == "0.0.0.0")
			{
				// Offline or no valid constant IP address. Time attribute can't be used.
				GetTimeSettingsComplete(false, false, 1);
				return;
			}

			// Populate property bag
			_bag = _bag ?? _uiItem.GetItemPropertyBag();
			_bag.ClearChangedTags();

			// On a populate failure the page stays available because the search succeeded, but the
			// clock is disabled and the result code is 1.
			_uiItem.PopulateOrRefreshPropertiesOnBackground(_bag, _timeAttributeTags, success =>
			{
				if (success)
					GetTimeAttributesCallback();
				else
					GetTimeSettingsComplete(success, true, 1);
			});
		}

		/// <summary>
		/// The time and zone reads are in separate try blocks, so a SysApiException in one still
		/// lets the other load. Exceptions of any other type are not caught here.
		/// </summary>
		private void GetTimeAttributesCallback()
		{
			bool dateTimeSucceeded = false;

			try
			{
				_currentDate = (DateTime)_bag.GetProperty(Constants.SystemAttribute.CurrentTime);
				int currentTimeOffset = (Int32)_bag.GetProperty(Constants.SystemAttribute.CurrentTimeOffset);
				// Converts seconds to ticks; an offset of 3600 becomes one hour, which the next
				// line adds to move the UTC time to the target's local time.
				_offsetTS = new TimeSpan(currentTimeOffset * TimeSpan.TicksPerSecond);
				_currentDate += _offsetTS;
				OnPropertyChanged("CurrentDate");

				//Calculate the time offset
				_timeDelta = _currentDate - DateTime.Now;

				IsDateTimeSupported = true;
				dateTimeSucceeded = true;
			}
			catch (SysApiException ex)
			{
				System.Diagnostics.Debug.WriteLine("Failed to get the current time attributes: " + ex.Message);
			}

			try
			{
				string timezone = (string)_bag.GetProperty(Constants.SystemAttribute.TimeZone);
				SetCurrentTimeZoneAndDSTFromCode(timezone);
			}
			catch (SysApiException ex)
			{
				System.Diagnostics.Debug.WriteLine("Failed to get timezone/DST: " + ex.Message);
			}

			// Clears the dirty state and reports result 0 even if only the zone read succeeded;
			// only dateTimeSucceeded tells whether the clock can be shown.
			IsDirty = false;
			GetTimeSettingsComplete(dateTimeSucceeded, true, 0);
		}

		/// <summary>
		/// Every finished load passes through here: offline gives (false, false, 1), a failed
		/// populate gives (false, true, 1), and a completed read gives (result, true, 0). A failed
		/// time read resets the date and stops the clock.
		/// </summary>
		private void GetTimeSettingsComplete(bool dateTimeSucceeded, bool searchSucceeded, int resultCode)
		{
			if (!dateTimeSucceeded)
			{
				_currentDate = new DateTime();
				IsDateTimeSupported = false;
			}

			IsUnavailable = !searchSucceeded;
			OnRevertCompleted(resultCode);
		}

		#endregion Internal Methods

		#region Private Methods

		private void OnRevertCompleted(int resultCode)
		{
			if (RevertCompleted != null)
				RevertCompleted(this, new RevertCompletedEventArgs(resultCode));
		}

		/// <summary>
		/// Stops the ticks without changing IsDateTimeSupported, so ResumeClockUpdate, or setting
		/// CurrentTime to MinValue, restarts them. Both methods do nothing when date and time are
		/// unsupported.
		/// </summary>
		internal void PauseClockUpdate()
		{
			if (IsDateTimeSupported && _timer != null && _timer.IsEnabled)
			{
				_timer.Stop();
			}
		}

		internal void ResumeClockUpdate()
		{
			if (IsDateTimeSupported && _timer != null && !_timer.IsEnabled)
			{
				_timer.Start();
			}
		}

		/// <summary>
		/// List order is display order. Name is a resource key resolved by HumanReadableString, and
		/// each entry pairs a standard code with the DST code that SetCurrentTimeZoneAndDSTFromCode
		/// compares against.
		/// </summary>
		private void PopulateTimezoneList()
		{
			_timeZones = new List<TimeZone>();

			_timeZones.Add(new TimeZone("TimeZone01", "UTC12", "UTC12UDT"));
			_timeZones.Add(new TimeZone("TimeZone02", "BST11", "BST11BDT"));
			_timeZones.Add(new TimeZone("TimeZone03", "HST10", "HST10HDT"));
			_timeZones.Add(new TimeZone("TimeZone04", "MART9:30", "MART9:30MARDT"));
			_timeZones.Add(new TimeZone("TimeZone05", "AST9", "AST9ADT"));
			_timeZones.Add(new TimeZone("TimeZone06", "PST8", "PST8PDT"));
			_timeZones.Add(new TimeZone("TimeZone07", "MST7", "MST7MDT"));
			_timeZones.Add(new TimeZone("TimeZone08", "CST6", "CST6CDT"));
			_timeZones.Add(new TimeZone("TimeZone09", "EST5", "EST5EDT"));
			_timeZones.Add(new TimeZone("TimeZone10", "AST4", "AST4ADT"));
			_timeZones.Add(new TimeZone("TimeZone11", "NST3:30", "NST3:30NDT"));
			_timeZones.Add(new TimeZone("TimeZone12", "GRNLNDST3", "GRNLNDST3GRNLNDDT"));
			_timeZones.Add(new TimeZone("TimeZone13", "FALKST2", "FALKST2FALKDT"));
			_timeZones.Add(new TimeZone("TimeZone14", "AZOREST1", "AZOREST1AZOREDT"));
			_timeZones.Add(new TimeZone("TimeZone15", "CUT0", "CUT0GDT"));
			_timeZones.Add(new TimeZone("TimeZone16", "GMT0", "GMT0BST"));
			_timeZones.Add(new TimeZone("TimeZone17", "NFT-1", "NFT-1DFT"));
			_timeZones.Add(new TimeZone("TimeZone18", "WET-2", "WET-2WET"));
			_timeZones.Add(new TimeZone("TimeZone19", "USAST-2", "USAST-2USADT"));
			_timeZones.Add(new TimeZone("TimeZone20", "SAUST-3", "SAUST-3SAUDT"));
			_timeZones.Add(new TimeZone("TimeZone21", "MEST-3", "MEST-3MEDT"));
			_timeZones.Add(new TimeZone("TimeZone22", "IRST-3:30", "IRST-3:30IRDT"));
			_timeZones.Add(new TimeZone("TimeZone23", "WST-4", "WST-4WDT"));
			_timeZones.Add(new TimeZone("TimeZone24", "AFT-4:30", "AFT-4:30AFDT"));
			_timeZones.Add(new TimeZone("TimeZone25", "PAKST-5", "PAKST-5PAKDT"));
			_timeZones.Add(new TimeZone("TimeZone26", "IST-5:30", "IST-5:30IDT"));
			_timeZones.Add(new TimeZone("TimeZone27", "NPT-5:45", "NPT-5:45NPDT"));
			_timeZones.Add(new TimeZone("TimeZone28", "TASHST-6", "TASHST-6TASHDT"));
			_timeZones.Add(new TimeZone("TimeZone29", "MMT-6:30", "MMT-6:30MMDT"));
			_timeZones.Add(new TimeZone("TimeZone30", "THAIST-7", "THAIST-7THAIDT"));
			_timeZones.Add(new TimeZone("TimeZone31", "WAUST-8", "WAUST-8WAUDT"));
			_timeZones.Add(new TimeZone("TimeZone32", "TAIST-8", "TAIST-8TAIDT"));
			_timeZones.Add(new TimeZone("TimeZone33", "CWST-8:45", "CWST-8:45AW"));
			_timeZones.Add(new TimeZone("TimeZone34", "JST-9", "JST-9JSTDT"));
			_timeZones.Add(new TimeZone("TimeZone35", "KORST-9", "KORST-9KORDT"));
			_timeZones.Add(new TimeZone("TimeZone36", "CST-9:30", "CST-9:30AS"));
			_timeZones.Add(new TimeZone("TimeZone37", "EET-10", "EET-10EETDT"));
			_timeZones.Add(new TimeZone("TimeZone38", "LHST-10:30", "LHST-10:30LH"));
			_timeZones.Add(new TimeZone("TimeZone39", "MET-11", "MET-11METDT"));
			_timeZones.Add(new TimeZone("TimeZone40", "NFT-11:30", "NFT-11:30NFDT"));
			_timeZones.Add(new TimeZone("TimeZone41", "NZST-12", "NZST-12NZDT"));
			_timeZones.Add(new TimeZone("TimeZone42", "CHAST-12:45", "CHAST-12:45CHADT"));
			_timeZones.Add(new TimeZone("TimeZone43", "TOT-13", "TOT-13TDT"));
		}

		/// <summary>
		/// Sets the current TimeZone and DST setting which is populated and matches the property value.
		/// </summary>
		/// <param name="code"></param>
		public void SetCurrentTimeZoneAndDSTFromCode(string code)
		{
			// The match uses exact string equality, and the first hit in list order wins. With no
			// hit, DST becomes false and the previous zone is kept, which can be null, but both
			// notifications are still raised.
			_isDST = false;
			foreach (TimeZone tz in TimeZones)
			{
				if (code == tz.Code)
				{
					_currentTimeZone = tz;
					_isDST = false;
					break;
				}
				else if (code == tz.CodeDST)
				{
					_currentTimeZone = tz;
					_isDST = true;
					break;
				}
			}
			OnPropertyChanged("CurrentTimeZone");
			OnPropertyChanged("IsDST");
		}

		/// <summary>
		/// Each tick only re-raises CurrentTime; bindings then re-read Now plus the delta.
		/// </summary>
		private void OnTimerTick(object sender, EventArgs e)
		{
			OnPropertyChanged("CurrentTime");
		}

		#endregion Private Methods

		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Call this to notify listeners when a model property has been changed.
		/// </summary>
		/// <param name="property">Property changed.</param>
		protected void OnPropertyChanged(string property)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(property));
			}
		}
		#endregion INotifyPropertyChanged Members

		#region Save-related methods

		/// <summary>
		/// When permissions are unknown or deny reading, the load is skipped and ends as
		/// unavailable with result 1.
		/// </summary>
		internal void Revert()
		{
			if (CanRead == true)
				GetTimeSettings();
			else
				GetTimeSettingsComplete(false, false, 1);
		}

		/// <summary>
		/// Clean pages send nothing; the dirty state is cleared later, in OnSaveCompleted, and only
		/// when the result is 0.
		/// </summary>
		internal void Save()
		{
			if (!IsDirty)
				return;

			_uiItem.ApplySystemPropertyChanges(_bag);
		}

		internal void OnSaveCompleted(int result)
		{
			// Clear dirty state if result was success
			if (result == 0)
				IsDirty = false;
		}

		/// <summary>
		/// CanRead is reset to null first, so it stays null if the call fails, while CanWrite takes
		/// whatever value the call writes to its out parameter.
		/// </summary>
		internal void OnPermissionsChanged()
		{
			bool canRead = false;
			_canRead = null;
			_canWrite = false;
			if (_uiItem.TryGetPermissions(out canRead, out _canWrite))
			{
				_canRead = canRead;
			}
		}
		#endregion

		#region Context Help Methods

		/// <summary>
		/// Only control names registered in InitializeContextHelp change the help; other names,
		/// empty names and null are ignored.
		/// </summary>
		public void UpdateContextHelp(string controlName)
		{
			string helpPath;
			if (!String.IsNullOrEmpty(controlName) && _controlHelpPaths.TryGetValue(controlName, out helpPath))
			{
				_uiItem.UpdateContextHelp(helpPath);
			}
		}

		/// <summary>
		/// The keys must match the control names the view passes to UpdateContextHelp.
		/// </summary>
		private void InitializeContextHelp()
		{
			_controlHelpPaths["SysConfigAttribute.SystemCurrentDate"] = "IDC_SystemCurrentDate.html";
			_controlHelpPaths["SysConfigAttribute.SystemCurrentTime"] = "IDC_SystemCurrentTime.html";
			_controlHelpPaths["SysConfigAttribute.SystemTimeZone"] = "IDC_TIMEZONE.html";
			_controlHelpPaths["SysConfigAttribute.SystemIsDST"] = "IDC_DST.html";
		}
		#endregion
	}
}
