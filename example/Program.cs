/*
 * Runs the library outside the game: creates the plugin, registers one behaviour for each kind of
 * game object, then starts an enemy, an item and a player and calls their patched methods,
 * printing what each hook sees. Registration comes before the objects' Start, because behaviours
 * are attached to an object when its Start runs.
 */
using BepInEx;
using GameNetcodeStuff;
using NuclearLib;
using NuclearLib.ModContent;
using System;
using System.Reflection;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Plays the host's part: loads the plugin as BepInEx does and drives game objects as the
    /// engine does, while a calling plugin registers one behaviour of each kind.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // AddComponent runs the plugin's Awake, which sets Plugin.Instance.
            var plugin = new GameObject().AddComponent<Plugin>();
            var info = plugin.GetType().GetCustomAttribute<BepInPlugin>();
            Console.WriteLine($"Loaded {info.Name} {info.Version}");

            // Registering on a base type also covers its subclasses. Registering the player logs a
            // failed patch because its Start is private, yet the player is still handled through
            // its own Start patch.
            Plugin.RegisterModBehaviour<ShieldAI>(typeof(EnemyAI));
            Plugin.RegisterModBehaviour<LockedItem>(typeof(GrabbableObject));
            Plugin.RegisterModBehaviour<GreetingPlayer>(typeof(PlayerControllerB));

            var enemy = new GameObject().AddComponent<EnemyAI>();
            enemy.gameObject.SendMessage("Start");
            enemy.DoAIInterval();
            // The shield cancels this first kill, so the original does not run and isEnemyDead
            // prints False; PostKillEnemy still runs.
            enemy.KillEnemy();
            Console.WriteLine($"isEnemyDead: {enemy.isEnemyDead}");
            // The shield is now down, so the kill goes through and isEnemyDead prints True.
            enemy.KillEnemy(true);
            Console.WriteLine($"isEnemyDead: {enemy.isEnemyDead}");

            var item = new GameObject().AddComponent<GrabbableObject>();
            item.gameObject.SendMessage("Start");
            // With the button up, LockedItem cancels and isBeingUsed stays False; the next call's
            // default buttonDown of true lets it become True.
            item.ItemActivate(true, false);
            Console.WriteLine($"isBeingUsed: {item.isBeingUsed}");
            item.ItemActivate(true);
            Console.WriteLine($"isBeingUsed: {item.isBeingUsed}");

            new GameObject().AddComponent<PlayerControllerB>().gameObject.SendMessage("Start");
        }
    }

    /// <summary>
    /// Survives the first kill.
    /// </summary>
    public class ShieldAI : ModAI
    {
        private bool _shielded = true;

        public override void PostStart()
        {
            Console.WriteLine($"ShieldAI.PostStart: on {Original.GetType().Name}");
        }

        public override void PreAI()
        {
            Console.WriteLine("ShieldAI.PreAI");
        }

        public override void PostAI()
        {
            Console.WriteLine("ShieldAI.PostAI");
        }

        public override bool PreKillEnemy(bool destroy = false)
        {
            Console.WriteLine($"ShieldAI.PreKillEnemy: destroy={destroy}, shielded={_shielded}");
            // allow is taken before the flag is cleared, so the first call returns false and every
            // later call returns true.
            bool allow = !_shielded;
            _shielded = false;
            return allow;
        }

        public override void PostKillEnemy(bool destroy = false)
        {
            Console.WriteLine($"ShieldAI.PostKillEnemy: destroy={destroy}");
        }
    }

    /// <summary>
    /// Lets the item activate only while the button is held down.
    /// </summary>
    public class LockedItem : ModItem
    {
        public override void PostStart()
        {
            Console.WriteLine($"LockedItem.PostStart: on {Original.GetType().Name}");
        }

        public override bool PreItemActivate(bool used, bool buttonDown)
        {
            Console.WriteLine($"LockedItem.PreItemActivate: used={used}, buttonDown={buttonDown}");
            return buttonDown;
        }

        public override void PostItemActivate(bool used, bool buttonDown)
        {
            Console.WriteLine($"LockedItem.PostItemActivate: used={used}, buttonDown={buttonDown}");
        }
    }

    public class GreetingPlayer : ModPlayer
    {
        public override void PreStart()
        {
            Console.WriteLine($"GreetingPlayer.PreStart: on {Original.GetType().Name}");
        }

        public override void PostStart()
        {
            Console.WriteLine("GreetingPlayer.PostStart");
        }
    }
}
