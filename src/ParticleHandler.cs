using UnityEngine;
using System.Collections.Generic;

public class ParticleHandler : MonoBehaviour
{
	public static ParticleHandler _instance;

	public GameObject _GoBonusParticle;
	public GameObject _GoGoalBlastOnCombo;
    public GameObject _GoRingFire;
    public GameObject _GoblockParticle;
    public MeshParticleEmitter _GoPlayeranimatedBallFirePArticle;
    public GameObject _GoRingflamePArticle;
    public List<Material> _BallTrailMaterial = new List<Material>();
	public GameObject _GoFogParticle;
	public GameObject _GoRingFlame;

    AudioSource mSource;

    /// <summary>
    /// Assigned on construction, so the last instance constructed is the one used.
    /// </summary>
    ParticleHandler()
    {
        _instance = this;
    }

	public void EnablePlayerAnimBallParticle()
	{
	
	}

	public void AddFireParticle()
	{
		// When no flame object is set, the fire sound is skipped too.
		if(_GoRingFlame != null)
		{
			_GoRingFlame.SetActive(true);
			
			// Turn on the fire sound effect when the particle is enabled
			SoundHandler.instance.FireParticleSoundLoop();
		}
	}
	
	public void RemoveFireParticle()
	{
		// As in AddFireParticle, nothing happens when no flame object is set.
		if(_GoRingFlame != null)
		{
			_GoRingFlame.SetActive(false);
		}

	}
}
