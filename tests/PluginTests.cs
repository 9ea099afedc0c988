/*
 * Checks the plugin's effects through the game's classes: Xunit builds one Launches for the whole
 * class through IClassFixture, so both launches run once before any fact. Every fact then sees all
 * the hooks, static fields and assets that those launches left behind. Facts run in no set order,
 * so each one enters a fresh state itself or loads an asset, and compares the result with fixed
 * numbers instead of relying on another fact. Only the settings fact and the text fact read values
 * that the fixture captured between the two launches.
 */
using System;
using System.IO;
using System.Reflection;
using COMMANDO;
using EntityStates;
using EntityStates.Commando;
using EntityStates.Commando.CommandoWeapon;
using RoR2;
using RoR2.Projectile;
using RoR2.Skills;
using UnityEngine;
using Xunit;

namespace COMMANDO.Tests
{
    /// <summary>
    /// Launches the plugin as the loader does, twice: first with M1 edited to false in its settings
    /// file, then in a folder with no settings file. Hooks, static fields and assets are process-wide,
    /// so the launch with M1 off is observed before the one with it on.
    /// </summary>
    public class Launches
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this records the FirePistol2
        /// statics before either launch can change them.
        /// </summary>
        public readonly (float, float) StockPistol = (FirePistol2.baseDuration, FirePistol2.spreadBloomValue);
        public readonly (float, float) OffPistol;
        public readonly string OffPrimaryText;
        public readonly string FirstFile;

        public Launches()
        {
            // ConfigFile reads this text as section SKILLS and key M1 with value "false", and Bind
            // turns that into the bool false through Convert.ChangeType.
            Launch("[SKILLS]\nM1 = false\n");
            // This must happen before the second launch, because once that launch has run, its
            // hooks would also run on this entry.
            new FirePistol2().OnEnter();
            OffPistol = (FirePistol2.baseDuration, FirePistol2.spreadBloomValue);
            OffPrimaryText = Language.GetString("COMMANDO_PRIMARY_DESCRIPTION");
            // A fresh folder with no file, so the text returned is exactly what Save wrote from
            // the default values.
            FirstFile = Launch(null);
        }

        private static string Launch(string saved)
        {
            // BaseUnityPlugin builds a relative config path, so switching to a new temporary
            // folder gives each launch its own settings file.
            Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
            var path = Path.Combine("BepInEx", "config", DOOMSLAYER.PluginGUID + ".cfg");
            if (saved != null)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, saved);
            }
            new DOOMSLAYER().Awake();
            // Every Bind rewrites the whole file, so after Awake it holds each setting that was
            // bound.
            return File.ReadAllText(path);
        }
    }

    public class PluginTests : IClassFixture<Launches>
    {
        private readonly Launches launches;

        public PluginTests(Launches launches)
        {
            this.launches = launches;
        }

        [Fact]
        public void FirstLaunchWritesEverySettingAndAnEditedOneTurnsItsChangeOff()
        {
            // IndexOf returns -1 if the header is missing, and Substring then throws, which fails
            // the fact; otherwise the key checks below only look inside SKILLS.
            var skills = launches.FirstFile.Substring(launches.FirstFile.IndexOf("\n[SKILLS]\n"));
            // Save writes the sections in the order they were first bound, with no header:
            // "[section]", a blank line, "## description", then "key = value".
            Assert.StartsWith("[DESCRIPTION]\n\n## SHOULD THE NON-SKILL DESCRIPTION CHANGES BE ENABLED?\nDESCRIPTION = true\n", launches.FirstFile);
            foreach (var key in new[] { "M1", "M2", "M2 ALT", "SHIFT", "SHIFT ALT", "R", "R ALT" })
            {
                // Convert.ToString gives "True", which Save lowercases, so every key must appear
                // on its own line as "= true".
                Assert.Contains($"\n{key} = true\n", skills);
            }
            // Equal to StockPistol means that with M1 = false, entering FirePistol2 left both
            // statics as they were.
            Assert.Equal(launches.StockPistol, launches.OffPistol);
        }

        [Fact]
        public void M1()
        {
            new FirePistol2().OnEnter();
            // Starting from 0.2 and 0.3, both statics are expected to be changed.
            Assert.Equal((0.1f, 0.5f), (FirePistol2.baseDuration, FirePistol2.spreadBloomValue));
        }

        [Fact]
        public void M2ScalesTheFmjAndRaisesOnlyItsDamage()
        {
            var fmj = new FireFMJ();
            // OtherProjectileState enters through the same GenericProjectileBaseState hook as
            // FireFMJ, so its keeping the starting 3 shows the hook tells the two apart.
            var other = new OtherProjectileState();
            var stock = other.damageCoefficient;
            fmj.OnEnter();
            other.OnEnter();
            Assert.Equal(8f, fmj.damageCoefficient);
            Assert.Equal(stock, other.damageCoefficient);
            // Vector3 has no Equals override, so this compares x, y and z exactly; both prefabs
            // start at (1, 1, 1).
            Assert.Equal(new Vector3(4f, 4f, 4f), Resources.Load<GameObject>("prefabs/projectiles/fmjramping").transform.localScale);
            Assert.Equal(new Vector3(4f, 4f, 4f), Resources.Load<GameObject>("prefabs/projectileghosts/fmjrampingghost").transform.localScale);
        }

        [Fact]
        public void M2Alt()
        {
            var shotgun = new FireShotgunBlast();
            shotgun.OnEnter();
            Assert.Equal((2f, 12), (shotgun.damageCoefficient, shotgun.bulletCount));
        }

        [Fact]
        public void Shift()
        {
            var dodge = new DodgeState();
            dodge.OnEnter();
            Assert.Equal((10f, 7f), (dodge.initialSpeedCoefficient, dodge.finalSpeedCoefficient));
            // The shared SkillDef starts with baseMaxStock 1.
            Assert.Equal(2, Resources.Load<SkillDef>("skilldefs/commandobody/CommandoBodyRoll").baseMaxStock);
        }

        [Fact]
        public void ShiftAlt()
        {
            new SlideState().OnEnter();
            Assert.Equal((1.3f, 1.3f), (SlideState.slideDuration, SlideState.jumpDuration));
        }

        [Fact]
        public void R()
        {
            new FireBarrage().OnEnter();
            Assert.Equal((0.05f, 2.5f, 12), (FireBarrage.baseDurationBetweenShots, FireBarrage.damageCoefficient, FireBarrage.baseBulletCount));
        }

        [Fact]
        public void RAlt()
        {
            var grenade = Resources.Load<GameObject>("prefabs/projectiles/CommandoGrenadeProjectile");
            // Exact float equality, so the stored value must round to this same float.
            Assert.Equal(2.857143f, grenade.GetComponent<ProjectileImpactExplosion>().blastDamageCoefficient);
        }

        [Fact]
        public void TextsAreShownAndASkillsDescriptionOnlyWhileItIsOn()
        {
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
                // GetString gives back the token itself when LanguageAPI holds no text, so a
                // difference means a text was added.
                Assert.NotEqual(token, Language.GetString(token));
            }
            // Captured after the M1-off launch, this shows no primary description had been added;
            // the loop above sees the second launch's texts.
            Assert.Equal("COMMANDO_PRIMARY_DESCRIPTION", launches.OffPrimaryText);
        }

        [Fact]
        public void LogWritesToThePluginsSource()
        {
            // ManualLogSource writes to Console, so output is caught by swapping Console.Out, and
            // the finally restores it even if Invoke throws.
            var console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                // Log is not public, so it is reached through reflection; a missing type or method
                // gives null and fails the fact.
                var log = typeof(DOOMSLAYER).Assembly.GetType("COMMANDO.Log");
                log.GetMethod("LogInfo", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { "launched" });
            }
            finally
            {
                Console.SetOut(console);
            }
            // The log source prints "[level:name] data", so this matches only if the message went
            // through a source named PluginName.
            Assert.Contains($"{DOOMSLAYER.PluginName}] launched", output.ToString());
        }

        private class OtherProjectileState : GenericProjectileBaseState
        {
        }
    }
}
