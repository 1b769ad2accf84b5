/*
 * Base for added components; Original is the game component whose Start created this one.
 */
using Unity.Netcode;

namespace NuclearLib.ModContent
{
    public class ModBehaviour : NetworkBehaviour
    {
        public NetworkBehaviour Original { get; set; }
        public virtual void PreStart() { }
        public virtual void PostStart() { }
    }
}
