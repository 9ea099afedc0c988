/*
 * Changes Commando's skills at plugin load, with each group of changes behind its own config
 * toggle. Awake binds the toggles, registers replacement text, then for each enabled toggle either
 * hooks a skill state's OnEnter to rewrite its numbers before the original runs, or edits a loaded
 * prefab or skill definition in place. The toggles are read only in Awake, so changing one takes
 * effect on the next load.
 */
using System;
using System.Security;
using System.Security.Permissions;
using UnityEngine;
using BepInEx;
using R2API;
using RoR2;
using R2API.Utils;
using RoR2.Skills;
using EntityStates;
using EntityStates.Commando;
using RoR2.Projectile;

#pragma warning disable CS0618 // Type or member is obsolete

namespace COMMANDO
{
    /// <summary>
    /// HardDependency stops BepInEx from loading this plugin without R2API. The submodule attribute
    /// asks R2API to load LanguageAPI, which AddTokens relies on.
    /// </summary>
    [BepInDependency("com.bepis.r2api", BepInDependency.DependencyFlags.HardDependency)]
    [BepInPlugin(PluginGUID, PluginName, PluginVersion)]
    [R2APISubmoduleDependency(nameof(LanguageAPI))]
    public class DOOMSLAYER : BaseUnityPlugin
    {
        /// <summary>
        /// Other plugins refer to this plugin by this GUID, for example in their own
        /// BepInDependency attributes.
        /// </summary>
        public const string PluginGUID = "VELREZO.SAVAGECOMMANDO";
        public const string PluginAuthor = "VELREZO";
        public const string PluginName = "SAVAGECOMMANDO";
        public const string PluginVersion = "6.6.6";

        /// <summary>
        /// These are static so the hooks and AddTokens can read them. Each one is null until
        /// RegisterConfigs assigns it.
        /// </summary>
        public static BepInEx.Configuration.ConfigEntry<bool> EnableCommandoPrimaryChanges { get; set; }
        public static BepInEx.Configuration.ConfigEntry<bool> EnableCommandoSecondaryChanges { get; set; }
        public static BepInEx.Configuration.ConfigEntry<bool> EnableCommandoSecondaryAltChanges { get; set; }
        public static BepInEx.Configuration.ConfigEntry<bool> EnableCommandoUtilityChanges { get; set; }
        public static BepInEx.Configuration.ConfigEntry<bool> EnableCommandoUtilityAltChanges { get; set; }
        public static BepInEx.Configuration.ConfigEntry<bool> EnableCommandoSpecialChanges { get; set; }
        public static BepInEx.Configuration.ConfigEntry<bool> EnableCommandoSpecialAltChanges { get; set; }
        public static BepInEx.Configuration.ConfigEntry<bool> EnableDescriptionChanges { get; set; }

        /// <summary>
        /// The order matters. Log.Init comes first so Log calls work. RegisterConfigs must run
        /// before AddTokens and before the toggle checks below, because reading .Value on an
        /// unbound entry would throw.
        /// </summary>
        public void Awake()
        {
            Log.Init(Logger);
            RegisterConfigs();
            AddTokens();


            if (EnableCommandoPrimaryChanges.Value) // M1
            {
                // The hook writes the values and then calls orig, so the original OnEnter already
                // sees them when it runs.
                On.EntityStates.Commando.CommandoWeapon.FirePistol2.OnEnter += (orig, self) => {
                    // These are static fields, so the new values apply to every FirePistol2 state,
                    // not only this instance. They are rewritten on each entry.
                    EntityStates.Commando.CommandoWeapon.FirePistol2.baseDuration = 0.1f;
                    EntityStates.Commando.CommandoWeapon.FirePistol2.spreadBloomValue = 0.5f;
                    orig(self);
                };
            }

            if (EnableCommandoSecondaryChanges.Value) // M2
            {
                // A uniform factor of 4 on every axis, applied to both the projectile and its
                // visual ghost so they stay the same size.
                Vector3 scale = new Vector3(4f, 4f, 4f);

                // Resources.Load returns the shared asset, so changing its transform affects every
                // projectile spawned from it afterwards.
                GameObject fmjprojectile = Resources.Load<GameObject>("prefabs/projectiles/fmjramping");
                GameObject fmjprojectileghost = Resources.Load<GameObject>("prefabs/projectileghosts/fmjrampingghost");

                fmjprojectile.transform.localScale = scale;
                fmjprojectileghost.transform.localScale = scale;

                // A named method is used here because GenericProjectileBaseState is shared by many
                // projectile skills, and the handler has to filter by type.
                On.EntityStates.GenericProjectileBaseState.OnEnter += CommandoM2;
            }

            if (EnableCommandoSecondaryAltChanges.Value) // M2 ALT
            {
                On.EntityStates.Commando.CommandoWeapon.FireShotgunBlast.OnEnter += (orig, self) => {
                    // These are instance fields on the state just entered, set before orig so that
                    // this shot uses them.
                    self.damageCoefficient = 2f;
                    self.bulletCount = 12;
                    orig(self);
                };
            }

            if (EnableCommandoUtilityChanges.Value) // SHIFT
            {
                On.EntityStates.Commando.DodgeState.OnEnter += (orig, self) => {
                    self.initialSpeedCoefficient = 10f;
                    self.finalSpeedCoefficient = 7f;
                    orig(self);
                };

                // The edit is made to the shared SkillDef asset, so the roll holds two charges.
                // This matches the two acrobatics promised in its description.
                SkillDef utility = Resources.Load<SkillDef>("skilldefs/commandobody/CommandoBodyRoll");
                utility.baseMaxStock = 2;
            }

            if (EnableCommandoUtilityAltChanges.Value) // SHIFT ALT
            {
                On.EntityStates.Commando.SlideState.OnEnter += (orig, self) => {
                    EntityStates.Commando.SlideState.slideDuration = 1.3f;
                    EntityStates.Commando.SlideState.jumpDuration = 1.3f;
                    orig(self);
                };
            }

            if (EnableCommandoSpecialChanges.Value) // R
            {
                On.EntityStates.Commando.CommandoWeapon.FireBarrage.OnEnter += (orig, self) => {
                    EntityStates.Commando.CommandoWeapon.FireBarrage.baseDurationBetweenShots = 0.05f;
                    EntityStates.Commando.CommandoWeapon.FireBarrage.damageCoefficient = 2.5f;
                    EntityStates.Commando.CommandoWeapon.FireBarrage.baseBulletCount = 12;
                    orig(self);
                };
            }

            if (EnableCommandoSpecialAltChanges.Value) // R ALT
            {
                GameObject grenadeProjectile = Resources.Load<GameObject>("prefabs/projectiles/CommandoGrenadeProjectile");
                ProjectileImpactExplosion impactExplosion = grenadeProjectile.GetComponent<ProjectileImpactExplosion>();
                // The edit is made on the prefab's component, so grenades spawned later carry this
                // coefficient.
                impactExplosion.blastDamageCoefficient = 2.857143f;
            }
            
        }

        /// <summary>
        /// Only FireFMJ is changed: 8f is 800% damage, matching the description text. Every other
        /// projectile state passes through unchanged to orig.
        /// </summary>
        private void CommandoM2(On.EntityStates.GenericProjectileBaseState.orig_OnEnter orig, EntityStates.GenericProjectileBaseState self)
        {
            if (self is EntityStates.Commando.CommandoWeapon.FireFMJ)
            {
                self.damageCoefficient = 8f;
            }
            orig(self);
        }

        private void AddTokens()
        {
            // Each block registers text only when the matching gameplay toggle is on, so the
            // tooltips stay in line with the behaviour that is actually active. The name, lore and
            // other non-skill text have their own toggle.
            if (EnableDescriptionChanges.Value)
            {
                LanguageAPI.Add("COMMANDO_BODY_NAME", "SAVAGE COMMANDO");
                LanguageAPI.Add("COMMANDO_BODY_SUBTITLE", "GIGACHAD.");
                LanguageAPI.Add("COMMANDO_PRIMARY_NAME", "ANNIHILATING DEMON OF DESTRUCTION");
                LanguageAPI.Add("COMMANDO_SECONDARY_NAME", "INTERCONTINENTAL BALLISTIC MISSILE");
                LanguageAPI.Add("COMMANDO_SECONDARY_ALT1_NAME", "BUTCHERING BLAST");
                LanguageAPI.Add("COMMANDO_UTILITY_NAME", "BIG BRAIN TACTICS");
                LanguageAPI.Add("COMMANDO_UTILITY_ALT_NAME", "MOMMY CHORES");
                LanguageAPI.Add("COMMANDO_SPECIAL_NAME", "FUCKING FIRE");
                LanguageAPI.Add("COMMANDO_SPECIAL_ALT1_NAME", "MAKE TOTAL DESTROY");
                LanguageAPI.Add("COMMANDO_DESCRIPTION", "HAIL STAN.");
                LanguageAPI.Add("COMMANDO_SKIN_ALT1_NAME", "SLAYER");
                LanguageAPI.Add("COMMANDO_BODY_LORE", "EIGHT. EQUALS. EQUALS. EQUALS. EQUALS. EQUALS. EQUALS. EQUALS. EQUALS. EQUALS. EQUALS. EQUALS. EQUALS. EQUALS. EQUALS. D. THIS MAN RIGHT HERE IS TRULY THE.");
            }
            if (EnableCommandoPrimaryChanges.Value)
            {
                LanguageAPI.Add("COMMANDO_PRIMARY_DESCRIPTION", "MANKIND IS DEAD. RAPIDLY AND TOTALLY GIGACHADLY EXTERMINATE AN ENEMY FOR <style=cIsDamage>100% DAMAGE</style>. SHOOTS FAST AS FUCK.");
            }
            if (EnableCommandoSecondaryChanges.Value)
            {
                LanguageAPI.Add("COMMANDO_SECONDARY_DESCRIPTION", "BLOOD IS FUEL. UNLEASH A HUGE <style=cIsDamage>PIERCING</style> HARDLIGHT ICBM FOR <style=cIsDamage>800% DAMAGE</style>. DEALS <style=cIsDamage>40%</style> MORE DAMAGE FOR EACH PIERCE.");
            }
            if (EnableCommandoSecondaryAltChanges.Value)
            {
                LanguageAPI.Add("COMMANDO_SECONDARY_ALT1_DESCRIPTION", "BLOOD IS FUEL. FIRE TWO OVERFUCKINGDESTROYINGLY LETHAL SHOTGUN SHOTS FOR <style=cIsDamage>12X200% DAMAGE</style>.");
            }
            if (EnableCommandoUtilityChanges.Value)
            {
                LanguageAPI.Add("COMMANDO_UTILITY_DESCRIPTION", "HELL IS FULL. <style=cIsUtility>PERFORM EXCRUCIATINGLY DIFFICULT CEREBRUM ACROBATICS</style>, COVERING A GREAT DISTANCE. CAN PERFORM TWO EXCRUCIATINGLY DIFFICULT CEREBRUM ACROBATICS AT A TIME.");
            }
            if (EnableCommandoUtilityAltChanges.Value)
            {
                LanguageAPI.Add("COMMANDO_UTILITY_ALT_DESCRIPTION", "HELL IS FULL. <style=cIsUtility>AGILE</style>. <style=cIsUtility>PERFORM EXECUTIVE ORDERS FROM YOUR MOTHER</style>, SKIMMING FOR A HUGE DISTANCE.");
            }
            if (EnableCommandoSpecialChanges.Value)
            {
                LanguageAPI.Add("COMMANDO_SPECIAL_DESCRIPTION", "RIP AND TEAR UNTIL IT IS DONE. <style=cIsUtility>AGILE</style>. PERFORM THE 5-6-5-6, DEALING <style=cIsDamage>12x250% DAMAGE</style>.");
            }
            if (EnableCommandoSpecialAltChanges.Value)
            {
                LanguageAPI.Add("COMMANDO_SPECIAL_ALT1_DESCRIPTION", "RIP AND TEAR UNTIL IT IS DONE. DIRECT THE *** ***, DEALING <style=cIsDamage>2000% DAMAGE</style>. CAN HOLD <style=cIsUtility>TWO</style>.");
            }
        }
        private void RegisterConfigs()
        {
            // Bind reads the entry from the plugin's config file, or creates it with the default
            // of true. A value already in the file takes precedence over the default.
            EnableDescriptionChanges = Config.Bind<bool>("DESCRIPTION", "DESCRIPTION", true, "SHOULD THE NON-SKILL DESCRIPTION CHANGES BE ENABLED?");
            EnableCommandoPrimaryChanges = Config.Bind<bool>("SKILLS", "M1", true, "SHOULD THE DEFAULT M1 CHANGES BE ENABLED?");
            EnableCommandoSecondaryChanges = Config.Bind<bool>("SKILLS", "M2", true, "SHOULD THE DEFAULT M2 CHANGES BE ENABLED?");
            EnableCommandoSecondaryAltChanges = Config.Bind<bool>("SKILLS", "M2 ALT", true, "SHOULD THE ALT M2 CHANGES BE ENABLED?");
            EnableCommandoUtilityChanges = Config.Bind<bool>("SKILLS", "SHIFT", true, "SHOULD THE DEFAULT SHIFT CHANGES BE ENABLED?");
            EnableCommandoUtilityAltChanges = Config.Bind<bool>("SKILLS", "SHIFT ALT", true, "SHOULD THE ALT SHIFT CHANGES BE ENABLED?");
            EnableCommandoSpecialChanges = Config.Bind<bool>("SKILLS", "R", true, "SHOULD THE DEFAULT R CHANGES BE ENABLED?");
            EnableCommandoSpecialAltChanges = Config.Bind<bool>("SKILLS", "R ALT", true, "SHOULD THE ALT R CHANGES BE ENABLED?");
        }
    }
}
