using GameNetcodeStuff;
using HarmonyLib;

namespace NuclearLib.Patches
{
    /// <summary>
    /// The player's Start is private, so RegisterModBehaviour can't patch it; this does instead.
    /// </summary>
    [HarmonyPatch(typeof(PlayerControllerB))]
    internal static class Patch_PlayerControllerB
    {
        [HarmonyPatch("Start")]
        [HarmonyPrefix]
        private static void PreStart(PlayerControllerB __instance)
        {
            Patch_NetworkBehaviour.PreStart(__instance);
        }

        [HarmonyPatch("Start")]
        [HarmonyPostfix]
        private static void PostStart(PlayerControllerB __instance)
        {
            Patch_NetworkBehaviour.PostStart(__instance);
        }
    }
}
