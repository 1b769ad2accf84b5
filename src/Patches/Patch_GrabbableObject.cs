/*
 * Harmony patches on GrabbableObject.ItemActivate that pass the call's arguments to every ModItem
 * on the object, before and after the game method.
 */
using HarmonyLib;
using NuclearLib.ModContent;

namespace NuclearLib.Patches
{
    [HarmonyPatch(typeof(GrabbableObject))]
    internal static class Patch_GrabbableObject
    {
        [HarmonyPatch(nameof(GrabbableObject.ItemActivate))]
        [HarmonyPrefix]
        private static bool PreItemActivate(GrabbableObject __instance, bool used, bool buttonDown)
        {
            // Any false return skips the original ItemActivate. && also stops calling the
            // remaining components once one of them has returned false.
            bool ret = true;

            foreach (var behaviour in __instance.gameObject.GetComponents<ModItem>())
            {
                ret = ret && behaviour.PreItemActivate(used, buttonDown);
            }

            return ret;
        }

        [HarmonyPatch(nameof(GrabbableObject.ItemActivate))]
        [HarmonyPostfix]
        private static void PostItemActivate(GrabbableObject __instance, bool used, bool buttonDown)
        {
            foreach (var behaviour in __instance.gameObject.GetComponents<ModItem>())
            {
                behaviour.PostItemActivate(used, buttonDown);
            }
        }
    }
}
