// Stand-in for R2API: the submodule attribute and LanguageAPI, whose texts the game's lookup
// (RoR2.Language) shows in place of its own.
using System;
using System.Collections.Generic;

namespace R2API
{
    public static class LanguageAPI
    {
        internal static readonly Dictionary<string, string> texts = new();

        public static void Add(string key, string value)
        {
            texts[key] = value;
        }
    }
}

namespace R2API.Utils
{
    [AttributeUsage(AttributeTargets.Class)]
    public class R2APISubmoduleDependency : Attribute
    {
        public R2APISubmoduleDependency(params string[] submodules)
        {
        }
    }
}
