/*
 * Holds handles that own unmanaged string memory, and a context that releases every handle placed
 * in its list together. UnicodeStringHandle copies a managed string into unmanaged UTF-16 memory,
 * writes that address into the caller's pointer slot, and frees it on dispose. AnsiStringHandle
 * frees its native pointer through NativeMethods.Free. The pointers stay valid only until their
 * handle, or the context holding it, is disposed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace msclr
{
	internal struct _detail_class
	{
		public static string _safe_true = dummy_struct.dummy_string;
		public static string _safe_false = null;

		public struct dummy_struct
		{
			public static readonly string dummy_string = "";
		}
	}
}

namespace msclr.interop
{
	class context_node_base
	{
		public static bool _Needs_Context = true;
	}

	class marshal_context : IDisposable
	{
		//Note: we need a list of objects implementing IDisposable
		//that should be deleted when the function goes out of scope
		//LinkedList is suitable for adding/deleting members in any order
		internal readonly LinkedList<object> _clean_up_list = new LinkedList<object> ();

		public void Dispose()
		{
			Dispose (true);
			GC.SuppressFinalize (this);
		}

		/// <summary>
		/// With disposing false nothing is released, so nodes are freed only by an explicit Dispose
		/// call.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Dispose all nodes
				foreach (var node in _clean_up_list)
				{
					// Entries that do not implement IDisposable are skipped, so the list may hold
					// any object.
					IDisposable disposable = node as IDisposable;

					if (disposable != null)
					{
						disposable.Dispose ();
					}
				}
			}
		}
	}
}

namespace msclr.interop
{	
	class AnsiStringHandle : context_node_base, IDisposable
	{
		unsafe sbyte* _ptr;

		//-----------------------------------------------------
		// Destructor.
		//
		private unsafe void _clean_up()
		{
			NativeMethods.Free(_ptr);
		}

		//-----------------------------------------------------
		// Destructor.
		//
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected virtual unsafe void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Clearing the pointer after the free makes a second Dispose call free nothing.
				if (_ptr != null)
				{
					NativeMethods.Free(_ptr);
					_ptr = null;
				}
			}
			else
			{
				_clean_up();
			}
		}

		#region IDisposable Members
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion
	}

	class UnicodeStringHandle : context_node_base, IDisposable
	{
		IntPtr _ip;

		//-----------------------------------------------------
		// Constructor.
		//
		public unsafe UnicodeStringHandle(char** _to_object, string _from_object)
		{
			// StringToHGlobalUni adds a terminating null character, and for a null string it
			// returns IntPtr.Zero, which the cleanup then skips.
			this._ip = Marshal.StringToHGlobalUni (_from_object);
			*_to_object = (char*)_ip;
		}

		//-----------------------------------------------------
		// Destructor.
		//
		private void _clean_up()
		{
			// The zero check and reset let Dispose run more than once without freeing the same
			// block twice.
			if (_ip != IntPtr.Zero)
			{
				Marshal.FreeHGlobal (_ip);
				_ip = IntPtr.Zero;
			}
		}

		#region IDisposable Members
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				_clean_up ();
			}
			else
			{
				_clean_up ();
			}
		}

		public void Dispose()
		{
			Dispose (true);
			GC.SuppressFinalize (this);
		}
		#endregion
	}
}
