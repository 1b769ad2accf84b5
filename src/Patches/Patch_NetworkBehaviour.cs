/*
 * Prefix and postfix bodies that Plugin attaches to Start methods at registration. The prefix adds
 * the registered ModBehaviour types as components and runs their PreStart, and the postfix runs
 * PostStart on those same components.
 */
using NuclearLib.ModContent;
using Unity.Netcode;

namespace NuclearLib.Patches
{
    internal static class Patch_NetworkBehaviour
    {
        internal static void PreStart(NetworkBehaviour __instance)
        {
            foreach (var kv in Plugin.ModBehaviours)
            {
                // A patched Start can be inherited by unregistered types, so matching uses the
                // runtime type. A registered base type also matches its subclasses, adding
                // behaviours from both lists.
                if (kv.Key.IsAssignableFrom(__instance.GetType()))
                {
                    foreach(var type in kv.Value)
                    {
                        ModBehaviour behaviour = (ModBehaviour)__instance.gameObject.AddComponent(type);
                        behaviour.Original = __instance;
                        behaviour.PreStart();
                    }
                }
            }
        }

        internal static void PostStart(NetworkBehaviour __instance)
        {
            // Covers only the ModBehaviours that this component's PreStart added.
            foreach (var behaviour in __instance.gameObject.GetComponents<ModBehaviour>())
            {
                if (behaviour.Original == __instance)
                {
                    behaviour.PostStart();
                }
            }
        }
    }
}
