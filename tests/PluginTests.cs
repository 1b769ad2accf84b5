/*
 * Checks the plugin against the stub engine. Each test registers recording behaviours on its own
 * game types, starts objects through SendMessage("Start"), runs one patched method and compares
 * the hook entries gathered in Calls with the expected order. One plugin, created in the static
 * constructor, serves the whole class, and Calls is emptied before each test and again after setup
 * where only later hooks matter.
 */
using GameNetcodeStuff;
using NuclearLib.ModContent;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// Harmony patches and Plugin.ModBehaviours are process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NuclearLib.Tests
{
    /// <summary>
    /// Each test registers on enemy and item types of its own, so that its behaviours meet no
    /// other test's objects.
    /// </summary>
    public class PluginTests
    {
        private static readonly Plugin _plugin;
        internal static readonly List<string> Calls = [];

        static PluginTests()
        {
            _plugin = new GameObject().AddComponent<Plugin>();
        }

        public PluginTests()
        {
            // xUnit builds a new instance for every test, so this empties Calls before each one.
            Calls.Clear();
        }

        /// <summary>
        /// CallerMemberName fills hook with the calling override's name, and GetType gives the
        /// runtime type, so CancellingAI.PreKillEnemy records under CancellingAI.
        /// </summary>
        internal static void Record(ModBehaviour behaviour, [CallerMemberName] string hook = null)
        {
            Calls.Add($"{behaviour.GetType().Name}.{hook}");
        }

        /// <summary>
        /// AddComponent runs Awake and SendMessage then calls Start, private or not, giving the
        /// order the engine uses.
        /// </summary>
        private static T Start<T>() where T : Component
        {
            var component = new GameObject().AddComponent<T>();
            component.gameObject.SendMessage("Start");
            return component;
        }

        [Fact]
        public void AwakeSetsInstance()
        {
            Assert.Same(_plugin, Plugin.Instance);
        }

        [Fact]
        public void StartAddsBehaviourToMatchingObjectsOnly()
        {
            Plugin.RegisterModBehaviour<RecordingAI>(typeof(StartEnemy));

            var enemy = Start<StartEnemy>();
            var behaviour = Assert.Single(enemy.gameObject.GetComponents<RecordingAI>());
            Assert.Same(enemy, behaviour.Original);
            Assert.Equal(["RecordingAI.PreStart", "RecordingAI.PostStart"], Calls);

            // A subclass of the registered type gets the behaviour; EnemyAI, its base, does not.
            Assert.Single(Start<StartEnemySubclass>().gameObject.GetComponents<RecordingAI>());
            Assert.Empty(Start<EnemyAI>().gameObject.GetComponents<RecordingAI>());
        }

        [Fact]
        public void PlayerGetsModPlayerAtStartThoughRegisteringCannotPatchIt()
        {
            // The console is redirected around registration only, to capture the logger's warning.
            var log = new StringWriter();
            var console = Console.Out;
            Console.SetOut(log);
            Plugin.RegisterModBehaviour<RecordingPlayer>(typeof(PlayerControllerB));
            Console.SetOut(console);
            Assert.Contains("[Warning:NuclearLib] Failed to patch GameNetcodeStuff.PlayerControllerB.", log.ToString());

            // Registration could not patch the private Start, yet the hooks still run, through the
            // dedicated player patch.
            var player = Start<PlayerControllerB>();
            var behaviour = Assert.Single(player.gameObject.GetComponents<RecordingPlayer>());
            Assert.Same(player, behaviour.Original);
            Assert.Equal(["RecordingPlayer.PreStart", "RecordingPlayer.PostStart"], Calls);
        }

        [Fact]
        public void RegisteringTwiceAddsTwiceButPatchesStartOnce()
        {
            Plugin.RegisterModBehaviour<RecordingAI>(typeof(TwiceEnemy));
            Plugin.RegisterModBehaviour<RecordingAI>(typeof(TwiceEnemy));

            // Each registration attaches its own component; exactly two shows the additions ran
            // once per registration.
            Assert.Equal(2, Start<TwiceEnemy>().gameObject.GetComponents<RecordingAI>().Length);
        }

        [Fact]
        public void AIHooksRunAroundDoAIInterval()
        {
            Plugin.RegisterModBehaviour<RecordingAI>(typeof(IntervalEnemy));
            var enemy = Start<IntervalEnemy>();
            // Drops the Start entries so only the hooks of the call under test are compared.
            Calls.Clear();

            enemy.DoAIInterval();

            Assert.Equal(["RecordingAI.PreAI", "RecordingAI.PostAI"], Calls);
        }

        [Fact]
        public void ItemHooksRunAroundItemActivate()
        {
            Plugin.RegisterModBehaviour<RecordingItem>(typeof(ActivateItem));
            var item = Start<ActivateItem>();
            Calls.Clear();

            item.ItemActivate(true, false);

            Assert.True(item.isBeingUsed);
            // The pre hook sees isBeingUsed False and the post hook True, so the original runs
            // between them; buttonDown False does not stop it, since RecordingItem returns true.
            Assert.Equal(["RecordingItem.PreItemActivate used=True buttonDown=False isBeingUsed=False", "RecordingItem.PostItemActivate isBeingUsed=True"], Calls);
        }

        [Fact]
        public void FalsePreHookCancelsAndSkipsLaterPreHooksButNotPostHooks()
        {
            // Registration order sets hook order, so the cancelling behaviour's pre hook runs
            // first.
            Plugin.RegisterModBehaviour<CancellingAI>(typeof(CancelEnemy));
            Plugin.RegisterModBehaviour<RecordingAI>(typeof(CancelEnemy));
            Plugin.RegisterModBehaviour<CancellingItem>(typeof(CancelItem));
            Plugin.RegisterModBehaviour<RecordingItem>(typeof(CancelItem));
            var enemy = Start<CancelEnemy>();
            var item = Start<CancelItem>();
            Calls.Clear();

            enemy.KillEnemy();
            item.ItemActivate(true);

            Assert.False(enemy.isEnemyDead);
            Assert.False(item.isBeingUsed);
            // RecordingAI's and RecordingItem's pre hooks are absent and both originals were
            // skipped, yet every post hook ran.
            Assert.Equal(["CancellingAI.PreKillEnemy", "CancellingAI.PostKillEnemy", "RecordingAI.PostKillEnemy",
                "CancellingItem.PreItemActivate used=True buttonDown=True isBeingUsed=False", "CancellingItem.PostItemActivate isBeingUsed=False", "RecordingItem.PostItemActivate isBeingUsed=False"], Calls);
        }
    }

    public class StartEnemy : EnemyAI
    {
    }

    public class StartEnemySubclass : StartEnemy
    {
    }

    public class TwiceEnemy : EnemyAI
    {
    }

    public class CancelEnemy : EnemyAI
    {
    }

    public class IntervalEnemy : EnemyAI
    {
    }

    public class ActivateItem : GrabbableObject
    {
    }

    public class CancelItem : GrabbableObject
    {
    }
}
