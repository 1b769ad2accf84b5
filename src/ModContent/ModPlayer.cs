/*
 * Empty ModBehaviour subclass; it gets only the Start hooks and Original.
 */
namespace NuclearLib.ModContent
{
    public class ModPlayer : ModBehaviour
    {
    }
}
