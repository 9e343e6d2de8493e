/*
 * Removes its own game object 0.8 seconds after it starts, through a delayed Invoke call.
 */
using UnityEngine;

public class DestroyParticleScript : MonoBehaviour
{
    void Start ()
    {
        Invoke("DestroyParticle", 0.8f);
    }
    void DestroyParticle()
    {
        Destroy(gameObject);
    }
}
