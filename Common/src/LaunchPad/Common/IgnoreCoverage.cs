/*
 * Attribute usable on any code element that records a reason string; the two constants supply
 * standard reasons.
 */
using System;

namespace LaunchPad.Common
{
	[AttributeUsage ( AttributeTargets.All )]
	public class IgnoreCoverage : Attribute
	{
		public const string DotNetDependancy = "Contains untestable .Net code";
		public const string ExternalDependancy = "Wraps external dependancy code";

		public IgnoreCoverage ( string reason ) { Reason = reason; }
		public string Reason { get; set; }
	}

}
