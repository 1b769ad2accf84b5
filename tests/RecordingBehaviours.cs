/*
 * Test behaviours that write each hook call into PluginTests.Calls for the tests to compare. The
 * Cancelling subclasses keep all the recording and differ only in returning false from their pre
 * hook, which cancels the original method.
 */
using NuclearLib.ModContent;
using static NuclearLib.Tests.PluginTests;

namespace NuclearLib.Tests
{
    /// <summary>
    /// Each hook adds "Type.Hook" to PluginTests.Calls; the item hooks add what they saw.
    /// </summary>
    public class RecordingAI : ModAI
    {
        public override void PreStart() { Record(this); }
        public override void PostStart() { Record(this); }
        public override void PreAI() { Record(this); }
        public override void PostAI() { Record(this); }
        public override void PostKillEnemy(bool destroy = false) { Record(this); }

        public override bool PreKillEnemy(bool destroy = false)
        {
            Record(this);
            // True for RecordingAI, so its kill proceeds; false only when the runtime type is
            // CancellingAI.
            return this is not CancellingAI;
        }
    }

    public class CancellingAI : RecordingAI
    {
    }

    public class RecordingItem : ModItem
    {
        /// <summary>
        /// Read from the game component, it shows whether ItemActivate has run yet when a hook logs
        /// it.
        /// </summary>
        private bool IsBeingUsed => ((GrabbableObject)Original).isBeingUsed;

        public override bool PreItemActivate(bool used, bool buttonDown)
        {
            Calls.Add($"{GetType().Name}.PreItemActivate used={used} buttonDown={buttonDown} isBeingUsed={IsBeingUsed}");
            return this is not CancellingItem;
        }

        public override void PostItemActivate(bool used, bool buttonDown)
        {
            Calls.Add($"{GetType().Name}.PostItemActivate isBeingUsed={IsBeingUsed}");
        }
    }

    public class CancellingItem : RecordingItem
    {
    }

    public class RecordingPlayer : ModPlayer
    {
        public override void PreStart() { Record(this); }
        public override void PostStart() { Record(this); }
    }
}
