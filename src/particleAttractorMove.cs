/*
 * Each frame moves every live particle of this system straight toward target by a fixed distance,
 * so all close at a constant speed and stop on it.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class particleAttractorMove : MonoBehaviour {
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
		// Speed 5 at 0.02 s per frame moves each particle 0.1 units; MoveTowards never carries it
		// past the target.
		float move = speed * Time.deltaTime;
		for (int i = 0; i < numParticlesAlive; i++) {
			m_Particles[i].position = Vector3.MoveTowards(m_Particles[i].position, target.position, move);
		}
		ps.SetParticles (m_Particles, numParticlesAlive);
	}
}
