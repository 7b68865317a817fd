/*
 * Starts every assigned particle effect together. Play runs each ParticleSystem in m_particles and
 * turns on emission for each legacy ParticleEmitter, and it skips either array when that array is
 * null.
 */
using UnityEngine;
public class ParticlePlayController : MonoBehaviour {
	public ParticleSystem[] m_particles;
	public ParticleEmitter[] m_particleEmitters;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void Play(){

		if(m_particles != null){
			PlayShuriken();
		}
		
		if( m_particleEmitters != null){
			PlayLegacy();
		}
	}

	void PlayShuriken(){
		
		for(int i = 0; i < m_particles.Length; i++){
			
			// Null slots are skipped, so an empty entry does not stop the remaining systems from
			// playing.
			if(null != m_particles[i] )
				m_particles[i].Play();
		}
	}

	void PlayLegacy(){
		
		for(int i = 0; i < m_particleEmitters.Length; i++){
			
			m_particleEmitters[i].emit = true;
		}
	}
}
