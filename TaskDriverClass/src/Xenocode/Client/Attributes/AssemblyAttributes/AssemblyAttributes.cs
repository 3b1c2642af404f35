/*
 * Declares two empty marker attributes, each allowed only on an assembly.
 */
using System;
using System.Reflection;

namespace Xenocode.Client.Attributes.AssemblyAttributes
{
	[AttributeUsage(AttributeTargets.Assembly)]
	internal class ProcessedByXenocode : System.Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Assembly)]
	internal class SuppressDisassembly : System.Attribute
	{
	}
}
