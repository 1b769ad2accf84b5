using HarmonyLib;
using NuclearLib.ModContent;
using UnityEngine;

namespace NuclearLib.Patches
{
    [HarmonyPatch(typeof(GrabbableObject))]
    internal static class Patch_GrabbableObject
    {
        [HarmonyPatch(nameof(GrabbableObject.ItemActivate))]
        [HarmonyPrefix]
        private static bool PreItemActivate(GrabbableObject __instance, bool used, bool buttonDown)
        {
            bool ret = true;

            var behaviours = __instance.gameObject.GetComponents<ModItem>();
            foreach (var behaviour in behaviours)
            {
                // Short-circuits like PreKillEnemy, so the first false stops further checks.
                ret = ret && behaviour.PreItemActivate(used, buttonDown);
            }

            // Returning false makes Harmony skip ItemActivate.
            return ret;
        }

        [HarmonyPatch(nameof(GrabbableObject.ItemActivate))]
        [HarmonyPostfix]
        private static void PostItemActivate(GrabbableObject __instance, bool used, bool buttonDown)
        {
            var behaviours = __instance.gameObject.GetComponents<ModItem>();
            foreach (var behaviour in behaviours)
            {
                // Runs even when a prefix cancelled activation.
                behaviour.PostItemActivate(used, buttonDown);
            }
        }
    }
}
