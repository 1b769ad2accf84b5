// Stand-in for BepInEx's Harmony fork: the one member it adds to Lib.Harmony that the plugin calls.
using System;

namespace HarmonyLib
{
    public static class HarmonyXExtensions
    {
        /// <summary>
        /// Applies the patches declared by one [HarmonyPatch] class.
        /// </summary>
        public static void PatchAll(this Harmony harmony, Type type)
        {
            harmony.CreateClassProcessor(type).Patch();
        }
    }
}
