// Stand-in for the game's classes that the plugin patches: only the members it names.
using Unity.Netcode;

public class EnemyAI : NetworkBehaviour
{
    public bool isEnemyDead;

    public virtual void Start()
    {
    }

    public virtual void DoAIInterval()
    {
    }

    public virtual void KillEnemy(bool destroy = false)
    {
        isEnemyDead = true;
    }
}

public class GrabbableObject : NetworkBehaviour
{
    public bool isBeingUsed;

    public virtual void Start()
    {
    }

    public virtual void ItemActivate(bool used, bool buttonDown = true)
    {
        isBeingUsed = used;
    }
}

namespace GameNetcodeStuff
{
    public class PlayerControllerB : NetworkBehaviour
    {
        private void Start()
        {
        }
    }
}
