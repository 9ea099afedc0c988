/*
 * Declares IgnoresAccessChecksTo for Assembly-CSharp, which lets this assembly reach the game's
 * non-public members.
 */
using BepInEx;
using BepInEx.Configuration;
using BepInEx.Logging;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Security;
using System.Security.Permissions;

using COMMANDO;

[assembly: IgnoresAccessChecksTo("Assembly-CSharp")]

[module: UnverifiableCode]

namespace COMMANDO
{
    internal class Pubicize
    {
        public void PragmaBalls()
        {
        }
    }
}

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// The runtime matches this attribute by its full name only. So declaring it locally is enough,
    /// and the constructor does nothing.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal sealed class IgnoresAccessChecksToAttribute : Attribute
    {
        public IgnoresAccessChecksToAttribute(string assemblyName)
        {
        }
    }
}
