/*
 * Harmony patches on EnemyAI that forward DoAIInterval and KillEnemy to every ModAI component on
 * the same GameObject. Each Pre hook runs before the game method and each Post hook after it.
 * Components are fetched on every call, so ones added later are included.
 */
using HarmonyLib;
using NuclearLib.ModContent;

namespace NuclearLib.Patches
{
    [HarmonyPatch(typeof(EnemyAI))]
    internal static class Patch_EnemyAI
    {
        [HarmonyPatch(nameof(EnemyAI.DoAIInterval))]
        [HarmonyPrefix]
        private static void PreDoAIInterval(EnemyAI __instance)
        {
            foreach (var behaviour in __instance.gameObject.GetComponents<ModAI>())
            {
                behaviour.PreAI();
            }
        }
        
        [HarmonyPatch(nameof(EnemyAI.DoAIInterval))]
        [HarmonyPostfix]
        private static void PostDoAIInterval(EnemyAI __instance)
        {
            foreach (var behaviour in __instance.gameObject.GetComponents<ModAI>())
            {
                behaviour.PostAI();
            }
        }

        [HarmonyPatch(nameof(EnemyAI.KillEnemy))]
        [HarmonyPrefix]
        private static bool PreKillEnemy(EnemyAI __instance, bool destroy)
        {
            // Starting at true means a GameObject with no ModAI lets the kill go ahead. &&
            // short-circuits, so with components A, B and C where B returns false, A and B run, C
            // is never asked, and the false return makes Harmony skip the original KillEnemy.
            bool ret = true;
            foreach (var behaviour in __instance.gameObject.GetComponents<ModAI>())
            {
                ret = ret && behaviour.PreKillEnemy(destroy);
            }
            return ret;
        }

        [HarmonyPatch(nameof(EnemyAI.KillEnemy))]
        [HarmonyPostfix]
        private static void PostKillEnemy(EnemyAI __instance, bool destroy)
        {
            foreach (var behaviour in __instance.gameObject.GetComponents<ModAI>())
            {
                behaviour.PostKillEnemy(destroy);
            }
        }
    }
}
