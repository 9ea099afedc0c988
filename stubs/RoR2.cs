// Stand-in for the game's own code (RoR2, EntityStates): the assets' types, the text lookup and the six
// states the plugin hooks, with the fields it sets. Their OnEnter runs the hooks of On.* and no game.
using R2API;

namespace RoR2
{
    public static class Language
    {
        public static string GetString(string token) => LanguageAPI.texts.TryGetValue(token, out var text) ? text : token;
    }
}

namespace RoR2.Skills
{
    public class SkillDef : UnityEngine.ScriptableObject
    {
        public int baseMaxStock = 1;
    }
}

namespace RoR2.Projectile
{
    public class ProjectileImpactExplosion : UnityEngine.MonoBehaviour
    {
        public float blastDamageCoefficient = 1f;
    }
}

namespace EntityStates
{
    public class GenericProjectileBaseState
    {
        public float damageCoefficient = 3f;

        /// <summary>
        /// OnEnter here only runs the On.* hooks; in the game it is a virtual override that also
        /// sets the state up.
        /// </summary>
        public void OnEnter() => On.EntityStates.GenericProjectileBaseState.Enter(this);
    }
}

namespace EntityStates.Commando
{
    public class DodgeState
    {
        public float initialSpeedCoefficient = 5f;
        public float finalSpeedCoefficient = 2.5f;

        public void OnEnter() => On.EntityStates.Commando.DodgeState.Enter(this);
    }

    public class SlideState
    {
        public static float slideDuration = 0.5f;
        public static float jumpDuration = 0.6f;

        public void OnEnter() => On.EntityStates.Commando.SlideState.Enter(this);
    }
}

namespace EntityStates.Commando.CommandoWeapon
{
    public class FirePistol2
    {
        public static float baseDuration = 0.2f;
        public static float spreadBloomValue = 0.3f;

        public void OnEnter() => On.EntityStates.Commando.CommandoWeapon.FirePistol2.Enter(this);
    }

    public class FireFMJ : GenericProjectileBaseState
    {
    }

    public class FireShotgunBlast
    {
        public float damageCoefficient = 1f;
        public int bulletCount = 6;

        public void OnEnter() => On.EntityStates.Commando.CommandoWeapon.FireShotgunBlast.Enter(this);
    }

    public class FireBarrage
    {
        public static float baseDurationBetweenShots = 0.1f;
        public static float damageCoefficient = 1f;
        public static int baseBulletCount = 6;

        public void OnEnter() => On.EntityStates.Commando.CommandoWeapon.FireBarrage.Enter(this);
    }
}
