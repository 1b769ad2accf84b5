/*
 * Item hooks around activation; PreItemActivate returning false stops the game's activation.
 */
namespace NuclearLib.ModContent
{
    public class ModItem : ModBehaviour
    {
        public virtual bool PreItemActivate(bool used, bool buttonDown) { return true; }
        public virtual void PostItemActivate(bool used, bool buttonDown) { }
    }
}
