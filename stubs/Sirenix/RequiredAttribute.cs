// Stand-in for the Odin Inspector editor package (not available here): marks a field the inspector
// requires to be set. It has no effect at run time.
using System;

namespace Sirenix.OdinInspector
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class RequiredAttribute : Attribute
    {
    }
}
