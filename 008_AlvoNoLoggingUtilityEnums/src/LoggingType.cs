/*
 * Lists logging severity categories, each with a Description attribute holding its text label.
 */
using System.ComponentModel;

namespace AlvoNo.LoggingUtility.Enums;

public enum LoggingType
{
	/// <summary>
	/// Empty comes first, so it is this enum's default value, zero.
	/// </summary>
	[Description("EMPTY")]
	Empty,
	[Description("DEBUG")]
	Debug,
	[Description("ERROR")]
	Error,
	[Description("SOFT ERROR")]
	SoftError,
	[Description("HARD ERROR")]
	HardError
}
