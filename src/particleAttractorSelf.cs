/*
 * Each frame pulls every live particle but the last toward the particle after it in the buffer,
 * drawing the particles together along a chain.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class particleAttractorSelf : MonoBehaviour {
	ParticleSystem ps;
	ParticleSystem.Particle[] m_Particles;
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
		for (int i = 0; i < numParticlesAlive - 1; i++) {
			// SlerpUnclamped treats positions as vectors from the world origin, so paths curve
			// around the origin instead of running straight.
			m_Particles[i].position = Vector3.SlerpUnclamped(m_Particles[i].position, m_Particles[i+1].position, move);
		}
		ps.SetParticles (m_Particles, numParticlesAlive);
	}
}
