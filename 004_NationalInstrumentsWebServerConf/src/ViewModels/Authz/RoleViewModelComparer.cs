using System.Collections.Generic;
using NationalInstruments.Web.ServerConfiguration.Models.Authz;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Authz
{
	/// <summary> A comparer that orders <see cref="RoleViewModel"/> instances in a standard order for built-in roles and a typical alphabetical order for the rest. </summary>
	public sealed class RoleViewModelComparer : IComparer<IRoleViewModel>
	{
		/// <inheritdoc />
		public int Compare(IRoleViewModel x, IRoleViewModel y)
		{
			// Nulls sort before any role, and two nulls compare equal.
			if (x == null)
			{
				if (y != null)
				{
					return -1;
				}

				return 0;
			}
			else if (y == null)
			{
				return 1;
			}

			// Admins (0), Users (1) and Everyone (2) come first in that fixed order. Every other
			// type gets int.MaxValue, so those tie and fall through to the name.
			var comp = BuiltInSortOrder(x.BuiltInType).CompareTo(BuiltInSortOrder(y.BuiltInType));

			if (comp != 0)
			{
				return comp;
			}

			// string.CompareTo compares by the current culture.
			return x.Name.CompareTo(y.Name);
		}

		/// <summary> Gets the sort order at which the specified <see cref="BuiltInRoleType"/> should be displayed. </summary>
		private static int BuiltInSortOrder(BuiltInRoleType type)
		{
			switch (type)
			{
				case BuiltInRoleType.Admins:
					return 0;
				case BuiltInRoleType.Users:
					return 1;
				case BuiltInRoleType.Everyone:
					return 2;
				default:
					return int.MaxValue;
			}
		}
	}
}
