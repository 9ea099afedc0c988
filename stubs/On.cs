// Stand-in for the generated hook assemblies (namespaces On.*): for each OnEnter that the plugin hooks,
// its orig_OnEnter and hook_OnEnter delegates and its OnEnter event, run as the game's detours run them.
using System;
using States = global::EntityStates;

namespace On
{
    internal static class Detour
    {
        /// <summary>
        /// The hook added last runs first; each orig runs the hook added before it, and the first
        /// hook's orig runs the state's own body, which holds nothing in this stand-in.
        /// </summary>
        internal static void Run<TOrig>(Delegate hooks, object self) where TOrig : Delegate
        {
            Action<object> next = _ => { };
            foreach (var hook in hooks?.GetInvocationList() ?? new Delegate[0])
            {
                var orig = Delegate.CreateDelegate(typeof(TOrig), next.Target, next.Method);
                next = state => hook.DynamicInvoke(orig, state);
            }
            next(self);
        }
    }
}

namespace On.EntityStates
{
    public static class GenericProjectileBaseState
    {
        public delegate void orig_OnEnter(States.GenericProjectileBaseState self);
        public delegate void hook_OnEnter(orig_OnEnter orig, States.GenericProjectileBaseState self);
        public static event hook_OnEnter OnEnter;
        internal static void Enter(States.GenericProjectileBaseState self) => Detour.Run<orig_OnEnter>(OnEnter, self);
    }
}

namespace On.EntityStates.Commando
{
    public static class DodgeState
    {
        public delegate void orig_OnEnter(States.Commando.DodgeState self);
        public delegate void hook_OnEnter(orig_OnEnter orig, States.Commando.DodgeState self);
        public static event hook_OnEnter OnEnter;
        internal static void Enter(States.Commando.DodgeState self) => Detour.Run<orig_OnEnter>(OnEnter, self);
    }

    public static class SlideState
    {
        public delegate void orig_OnEnter(States.Commando.SlideState self);
        public delegate void hook_OnEnter(orig_OnEnter orig, States.Commando.SlideState self);
        public static event hook_OnEnter OnEnter;
        internal static void Enter(States.Commando.SlideState self) => Detour.Run<orig_OnEnter>(OnEnter, self);
    }
}

namespace On.EntityStates.Commando.CommandoWeapon
{
    using Weapon = States.Commando.CommandoWeapon;

    public static class FirePistol2
    {
        public delegate void orig_OnEnter(Weapon.FirePistol2 self);
        public delegate void hook_OnEnter(orig_OnEnter orig, Weapon.FirePistol2 self);
        public static event hook_OnEnter OnEnter;
        internal static void Enter(Weapon.FirePistol2 self) => Detour.Run<orig_OnEnter>(OnEnter, self);
    }

    public static class FireShotgunBlast
    {
        public delegate void orig_OnEnter(Weapon.FireShotgunBlast self);
        public delegate void hook_OnEnter(orig_OnEnter orig, Weapon.FireShotgunBlast self);
        public static event hook_OnEnter OnEnter;
        internal static void Enter(Weapon.FireShotgunBlast self) => Detour.Run<orig_OnEnter>(OnEnter, self);
    }

    public static class FireBarrage
    {
        public delegate void orig_OnEnter(Weapon.FireBarrage self);
        public delegate void hook_OnEnter(orig_OnEnter orig, Weapon.FireBarrage self);
        public static event hook_OnEnter OnEnter;
        internal static void Enter(Weapon.FireBarrage self) => Detour.Run<orig_OnEnter>(OnEnter, self);
    }
}
