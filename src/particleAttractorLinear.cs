/*
 * Each frame pulls every live particle of this system toward target by a fixed fraction of its
 * remaining gap, so particles slow as they near it.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class particleAttractorLinear : MonoBehaviour {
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
		// Speed 5 at 0.02 s per frame gives 0.1, so each particle covers a tenth of its gap that
		// frame.
		float move = speed * Time.deltaTime;
		for (int i = 0; i < numParticlesAlive; i++) {
			m_Particles[i].position = Vector3.LerpUnclamped(m_Particles[i].position, target.position, move);
		}
		ps.SetParticles (m_Particles, numParticlesAlive);
	}
}
