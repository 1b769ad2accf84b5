/*
 * BepInEx plugin entry that applies the static patch classes at load and keeps a registry from
 * game component types to ModBehaviour types. Each registration adds to the registry and patches
 * the target's nearest public Start with Patch_NetworkBehaviour's hooks, at most once per method.
 * Registration relies on the Log and Harmony instance that Awake sets.
 */
using BepInEx;
using BepInEx.Logging;
using HarmonyLib;
using NuclearLib.ModContent;
using NuclearLib.Patches;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace NuclearLib
{
    [BepInPlugin(GUID, Name, "1.0.4")]
    public class Plugin : BaseUnityPlugin
    {
        public const string GUID = "normetix.NuclearLib";
        public const string Name = "NuclearLib";
        public static Plugin Instance { get; private set; }
        public static ManualLogSource Log { get; private set; }
        private static Harmony _harmony;
        /// <summary>
        /// Keyed by target component type. A list may hold the same behaviour type twice, which
        /// then adds two components.
        /// </summary>
        public static Dictionary<Type, List<Type>> ModBehaviours { get; private set; } = [];

        private void Awake()
        {
            Instance = this;
            Log = Logger;
            _harmony = new(GUID);
            _harmony.PatchAll(typeof(Patch_EnemyAI));
            _harmony.PatchAll(typeof(Patch_GrabbableObject));
            _harmony.PatchAll(typeof(Patch_PlayerControllerB));
        }

        /// <summary>
        /// targetType is the game component to extend, and T is the behaviour attached to it.
        /// Registration must happen before those objects start, or they get no behaviour.
        /// </summary>
        public static void RegisterModBehaviour<T>(Type targetType) where T : ModBehaviour
        {
            if (ModBehaviours.TryGetValue(targetType, out var list))
            {
                list.Add(typeof(T));
            }
            else
            {
                ModBehaviours.Add(targetType, [typeof(T)]);
            }
            Log.LogInfo($"Registered ModBehaviour [{typeof(T).FullName}]");
            ApplyPatch(targetType);
        }

        private static void ApplyPatch(Type type)
        {
            // Searches the type and then its base types for a public instance Start, so a type
            // that inherits Start gets its ancestor's method patched. A non-public Start is not
            // found, leaving the registration without a patch.
            MethodInfo method = GetNextMethod(type, "Start");
            if (method == null)
            {
                Log.LogWarning($"Failed to patch {type}.");
                return;
            }

            // Counts only patches owned by this Harmony id, so two target types that share one
            // inherited Start patch it once, and the prefix's loop serves both.
            if (IsMethodPatched(method))
                return;

            _harmony.Patch(method, prefix: new HarmonyMethod(typeof(Patch_NetworkBehaviour), "PreStart", [type]), postfix: new HarmonyMethod(typeof(Patch_NetworkBehaviour), "PostStart", [type]));
        }

        private static MethodInfo GetNextMethod(Type type, string methodName)
        {
            while (type != null && type != typeof(object))
            {
                MethodInfo method = type.GetMethod(methodName, BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance);
                if (method != null)
                {
                    return method;
                }
                type = type.BaseType;
            }
            return null;
        }

        private static bool IsMethodPatched(MethodInfo method)
        {
            var patchInfo = Harmony.GetPatchInfo(method);
            if (patchInfo == null)
                return false;
            return patchInfo.Prefixes.Any(p => p.owner == _harmony.Id) || patchInfo.Postfixes.Any(p => p.owner == _harmony.Id);
        }
    }
}
