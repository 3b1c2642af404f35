/*
 * Declares two empty internal marker attributes that may be applied only to an assembly, at most
 * once each, and are not inherited.
 */
using System;

namespace Xenocode.Client.Attributes.AssemblyAttributes
{
    /// <summary>
    /// With no members, the only information this attribute carries is whether it is present on the
    /// assembly.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, Inherited=false, AllowMultiple=false)]
    [System.Diagnostics.DebuggerStepThrough()]
    class ProcessedByXenocode : Attribute
    {
    }

    /// <summary>
    /// The DebuggerStepThrough attribute tells debuggers to step over this class's code rather than
    /// into it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, Inherited=false, AllowMultiple=false)]
    [System.Diagnostics.DebuggerStepThrough()]
    class SuppressDisassembly : Attribute
    {
    }
}
