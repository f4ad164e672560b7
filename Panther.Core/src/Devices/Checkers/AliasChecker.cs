using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Panther.Core.Devices.Checkers
{
	public partial class AliasChecker
	{
		private readonly DeviceConfiguration _c;
		private static readonly string[] ReservedWords =
			{"root",
				"all",
				"Markers",
				"GuideLines",
				Resources.LocalStrings.DeviceCommand,
				"System",
				"Test",
				"Aliases",
				"Resources",
				"Slots",
				"Routing",
				"Windows",
				"Canvases",
				"Layouts",
				"MonitorViews",
				"Preset",
				"Stbds",
				"ConfigList",
				"Configs",
				"EDID",
				"TPG",
				"LOGO",
				"STILL",
				"WARP",
				"Resolutions",
				"FrontPanel",
				"IPStreams",
				"Playlists",
				"Fonts",
				"StartBatch",
				"EndBatch",
				"login",
				"logout",
				"Namespaces",
				"Flush",
				"Defaults",
				"AddAlias",
				"RemoveAlias",
				"CopyPreset",
				"mwrite",
				"mread",
				"startftp",
				"stopftp",
				"AddEvents",
				"RemoveEvents",
				"ListEvents",
				"ListAllEvents",
				"CurrentUser",
				"ShowArp",
				"NULL",
				"<None>",
			};

		/// <summary>
		/// Reserved words are matched case-insensitively, so "system" is rejected as well as
		/// "System".
		/// </summary>
		private static readonly HashSet<string> ReservedWordsHashSet = new HashSet<string>(ReservedWords, StringComparer.InvariantCultureIgnoreCase);

		[GeneratedRegex("^[a-zA-Z][a-zA-Z0-9_]*$")]
		private static partial Regex ValidateAliasRegEx();
		private static Regex _ValidateAliasRegEx = ValidateAliasRegEx();

		public AliasChecker(DeviceConfiguration configuration)
		{
			_c = configuration;
		}
		#region AliasChecker
		public bool IsAliasUsed(string alias, IEnumerable<IAliasable> exclude)
		{
			// An alias is taken if it matches any other alias or device FullName ignoring case, is
			// reserved, or starts with "uiop_".
			bool b = _c.Aliases.Except(exclude).Any(o => o.Alias.Equals(alias, StringComparison.InvariantCultureIgnoreCase)
					|| ((o is Model.DeviceModel d) && (d.FullName.Equals(alias, StringComparison.InvariantCultureIgnoreCase)))) ||
					ReservedWordsHashSet.Contains(alias) ||
					alias.StartsWith("uiop_", StringComparison.InvariantCultureIgnoreCase);
			return b;
		}

		/// <summary>
		/// Method to validate an alias. 
		/// </summary>
		/// <param name="exclude">The aliases to exclude from validation, i.e. aliases which stand for the newly added item.</param>
		/// <param name="newValue">The new value of a alias.</param>
		/// <param name="oldValue">The old value of a alias.</param>
		/// <param name="error">The resulting error string in the event of invalidity.</param>
		/// <returns>True if error, false if no error.</returns>
		public bool ValidateAlias(IEnumerable<IAliasable> exclude, string newValue, string oldValue, out string error)
		{
			// Aliases are 1 to 19 characters, start with an ASCII letter, and hold only letters,
			// digits and underscores; "a1_b" passes, "1ab" fails.
			if (string.IsNullOrEmpty(newValue) || newValue.Length > 19 || !_ValidateAliasRegEx.IsMatch(newValue))
			{
				error = Resources.LocalStrings.AliasFormatInformation;
				return true;
			}
			else if (newValue != oldValue && IsAliasUsed(newValue, exclude))
			{
				error = string.Format(Resources.LocalStrings.AliasAlreadyInUse, newValue);
				return true;
			}
			error = "";
			return false;
		}
		#endregion
	}
}
