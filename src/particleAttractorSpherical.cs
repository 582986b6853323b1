/*
 * Each frame pulls every live particle of this system toward target by a fraction of the way,
 * along curved rather than straight paths.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class particleAttractorSpherical : MonoBehaviour {
	ParticleSystem ps;
	ParticleSystem.Particle[] m_Particles;
	public Transform target;
	int numParticlesAlive;
	public float speed = 5f;
	
	void Start () {
		ps = GetComponent<ParticleSystem>();
		if (GetComponent<Transform>() == false)
		{
			GetComponent<Transform>();
		}
	}
	void Update () {
		m_Particles = new ParticleSystem.Particle[ps.main.maxParticles];
		numParticlesAlive = ps.GetParticles (m_Particles);
		float move = speed * Time.deltaTime;
		for (int i = 0; i < numParticlesAlive; i++) {
			// SlerpUnclamped rotates positions as vectors about the world origin and blends their
			// lengths, so paths arc around the origin.
			m_Particles[i].position = Vector3.SlerpUnclamped(m_Particles[i].position, target.position, move);
		}
		ps.SetParticles (m_Particles, numParticlesAlive);
	}
}
