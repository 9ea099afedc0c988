// The loader's and the game's part, and no more: makes the plugin and calls Awake as BepInEx does, then
// enters the six states the plugin hooks and prints what they hold, the changed assets and the texts.
using System;
using COMMANDO;
using EntityStates;
using EntityStates.Commando;
using EntityStates.Commando.CommandoWeapon;
using RoR2;
using RoR2.Projectile;
using RoR2.Skills;
using UnityEngine;

// Awake has to run first: each OnEnter below runs only the hooks on its On.* event at that moment,
// and the states have no body of their own.
new DOOMSLAYER().Awake();

// These fields are static, so any change shows on the type and stays for every later FirePistol2.
new FirePistol2().OnEnter();
Console.WriteLine($"FirePistol2: baseDuration {FirePistol2.baseDuration}, spreadBloomValue {FirePistol2.spreadBloomValue}");
// FireFMJ enters through the GenericProjectileBaseState event, so hooks there see every subclass
// and must check the type.
var fmj = new FireFMJ();
fmj.OnEnter();
Console.WriteLine($"FireFMJ: damageCoefficient {fmj.damageCoefficient}");
// Resources gives one shared instance per path, so a scale set on these prefabs earlier shows
// here.
Console.WriteLine($"FMJ projectile scale {Resources.Load<GameObject>("prefabs/projectiles/fmjramping").transform.localScale}, ghost scale {Resources.Load<GameObject>("prefabs/projectileghosts/fmjrampingghost").transform.localScale}");
var shotgun = new FireShotgunBlast();
shotgun.OnEnter();
Console.WriteLine($"FireShotgunBlast: damageCoefficient {shotgun.damageCoefficient}, bulletCount {shotgun.bulletCount}");
var dodge = new DodgeState();
dodge.OnEnter();
Console.WriteLine($"DodgeState: initialSpeedCoefficient {dodge.initialSpeedCoefficient}, finalSpeedCoefficient {dodge.finalSpeedCoefficient}");
// baseMaxStock sits on the shared SkillDef asset, not on DodgeState, so it is read through
// Resources.
Console.WriteLine($"CommandoBodyRoll: baseMaxStock {Resources.Load<SkillDef>("skilldefs/commandobody/CommandoBodyRoll").baseMaxStock}");
new SlideState().OnEnter();
Console.WriteLine($"SlideState: slideDuration {SlideState.slideDuration}, jumpDuration {SlideState.jumpDuration}");
new FireBarrage().OnEnter();
Console.WriteLine($"FireBarrage: baseDurationBetweenShots {FireBarrage.baseDurationBetweenShots}, damageCoefficient {FireBarrage.damageCoefficient}, baseBulletCount {FireBarrage.baseBulletCount}");
// The grenade's damage sits on the ProjectileImpactExplosion component, and GetComponent returns
// the first component of that type on the prefab.
var grenade = Resources.Load<GameObject>("prefabs/projectiles/CommandoGrenadeProjectile").GetComponent<ProjectileImpactExplosion>();
Console.WriteLine($"CommandoGrenadeProjectile: blastDamageCoefficient {grenade.blastDamageCoefficient}");

foreach (var token in new[]
{
    "COMMANDO_BODY_NAME", "COMMANDO_BODY_SUBTITLE", "COMMANDO_PRIMARY_NAME", "COMMANDO_SECONDARY_NAME",
    "COMMANDO_SECONDARY_ALT1_NAME", "COMMANDO_UTILITY_NAME", "COMMANDO_UTILITY_ALT_NAME", "COMMANDO_SPECIAL_NAME",
    "COMMANDO_SPECIAL_ALT1_NAME", "COMMANDO_DESCRIPTION", "COMMANDO_SKIN_ALT1_NAME", "COMMANDO_BODY_LORE",
    "COMMANDO_PRIMARY_DESCRIPTION", "COMMANDO_SECONDARY_DESCRIPTION", "COMMANDO_SECONDARY_ALT1_DESCRIPTION",
    "COMMANDO_UTILITY_DESCRIPTION", "COMMANDO_UTILITY_ALT_DESCRIPTION", "COMMANDO_SPECIAL_DESCRIPTION",
    "COMMANDO_SPECIAL_ALT1_DESCRIPTION",
})
{
    // GetString falls back to the token itself, so a line that echoes its token has no added text.
    Console.WriteLine($"{token}: {Language.GetString(token)}");
}
