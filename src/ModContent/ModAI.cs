/*
 * Enemy AI hooks around each AI interval and kill; PreKillEnemy returning false cancels the kill.
 */
namespace NuclearLib.ModContent
{
    public class ModAI : ModBehaviour
    {
        public virtual void PreAI() { }
        public virtual void PostAI() { }
        public virtual bool PreKillEnemy(bool destroy = false) { return true; }
        public virtual void PostKillEnemy(bool destroy = false) { }
    }
}
