/*
 * Builds three pools of projectile particles in Awake: grenade, explosion and volcano, each with
 * amountParticleEmission instances created inactive under their own parent object. Callers
 * activate a free instance by passing angle and force, which Particle reads in OnEnable to launch
 * itself. The instance deactivates itself after its lifeTime or on collision, and that alone makes
 * it free again.
 */
using UnityEngine;
using System;

namespace LorriFen.MeldaTor
{
    public class ParticleManager : MonoBehaviour {
		//prefab Particle
		public GameObject prefabParticle;


		public bool useTrail;
		public GameObject prefabParticleVolcano;
		public bool useTrailVolcano;
		
		
	/// <summary>
	/// Size of each of the three pools; it has no further effect once Awake has allocated the
	/// arrays.
	/// </summary>
	public int amountParticleEmission = 50; 
	public float lifeTime = 4.0f;
	 public float lifeTimeParticleVolcano = 4.0f;
		private GameObject[] _particlePoolExplosion;
		private GameObject _parentPool;
		private GameObject[] _particlePoolVolcano;
		private GameObject _parentPoolVolcano;
		
		private GameObject[] _particlePoolGranade;
		private GameObject _parentPoolGranade;
		public GameObject prefaParticleGranade;

		public float lifeTimeParticleGranade = 4.0f;
		public bool useTrailGranade;

		void Awake () {

		_particlePoolExplosion = new GameObject [amountParticleEmission];
		_particlePoolVolcano = new GameObject [amountParticleEmission];
		_particlePoolGranade = new GameObject [amountParticleEmission];

		_parentPoolGranade = new GameObject("ParticleGranadePool");
		for(int i = 0; i < _particlePoolGranade.Length; i++)
		{
			// This changes the prefab itself, so once the first pass adds a trail the check fails
			// for later instances; with useTrailGranade false the message is logged on every pass.
			if (prefaParticleGranade.GetComponent<TrailRenderer> () == null) 
			{
				
				if(useTrailGranade)
				{
					prefaParticleGranade.AddComponent<TrailRenderer>();
				}
				
				Debug.Log("<color=red>Don't add TrailRender.. check it out and setting</color>");
			}
			
			Vector3 particleScale = new Vector3(1,1,1);

			//Particle pool
			_particlePoolGranade[i] =  (GameObject)Instantiate(prefaParticleGranade); 
			_particlePoolGranade[i].transform.parent = _parentPoolGranade.transform;
			// If the instance is active here, its Particle runs OnEnable as soon as it is added,
			// before size and lifeTime are set; the SetActive(false) below stops the coroutine
			// that this starts.
			Particle particlesParameter = _particlePoolGranade[i].AddComponent<Particle>();
			_particlePoolGranade[i].GetComponent<Particle>().initSize(particleScale);
			particlesParameter.lifeTime = lifeTimeParticleGranade;
			_particlePoolGranade[i].SetActive(false);
		}
		

		_parentPool = new GameObject("ParticleExplosionPool");
		for(int i = 0; i < _particlePoolExplosion.Length; i++)
		{
			if (prefabParticle.GetComponent<TrailRenderer> () == null) 
			{
				
				if(useTrail)
				{
					prefabParticle.AddComponent<TrailRenderer>();
				}
				
				Debug.Log("<color=red>Don't add TrailRender.. check it out and setting</color>");
			}
			
			Vector3 particleScale = new Vector3(1,1,1);
			
				//Particle pool
				_particlePoolExplosion[i] =  (GameObject)Instantiate(prefabParticle); 
				_particlePoolExplosion[i].transform.parent = _parentPool.transform;
				Particle particlesParameter = _particlePoolExplosion[i].AddComponent<Particle>();
				_particlePoolExplosion[i].GetComponent<Particle>().initSize(particleScale);
				particlesParameter.lifeTime = lifeTime;
				_particlePoolExplosion[i].SetActive(false);
		}
		
		
		
		
		_parentPoolVolcano = new GameObject("ParticleVolcanoPool");
		for(int i = 0; i < _particlePoolVolcano.Length; i++)
		{
			// Unlike the other pools, this expects the volcano prefab to already have a
			// TrailRenderer and only toggles it on the prefab before each copy.
			if (useTrailVolcano) 
			{
				prefabParticleVolcano.GetComponent<TrailRenderer> ().enabled = true;
			}
			else
			{
				prefabParticleVolcano.GetComponent<TrailRenderer> ().enabled = false;
			}
			// Volcano particles start at scale 2, so Particle's shrink step runs on them briefly;
			// the other pools use 1, which is already below its 1.8 floor.
			Vector3 particleScale = new Vector3(2,2,2);
			
			//Particle pool
			_particlePoolVolcano[i] =  (GameObject)Instantiate(prefabParticleVolcano); 
			_particlePoolVolcano[i].transform.parent = _parentPoolVolcano.transform;
			Particle particlesParameter = _particlePoolVolcano[i].AddComponent<Particle>();
			_particlePoolVolcano[i].GetComponent<Particle>().initSize(particleScale);
			particlesParameter.lifeTime = lifeTimeParticleVolcano;
			
			_particlePoolVolcano[i].GetComponent<TrailRenderer>().sortingOrder = 2;
			_particlePoolVolcano[i].GetComponent<TrailRenderer>().sortingLayerName = "Player";
			
			_particlePoolVolcano[i].SetActive(false);
		}
	
	}

	/// <summary>
	/// Linear scan for the first inactive instance. Angle and force are written before SetActive
	/// because Particle reads them in OnEnable. Returns null when every instance is active.
	/// </summary>
	public GameObject ActivePoolParticleExplosion(float angle, float force){
		for (int i = 0; i < _particlePoolExplosion.Length; i++){
						if (!_particlePoolExplosion [i].activeInHierarchy) {
							_particlePoolExplosion [i].GetComponent<Particle> ().angle = angle;
							_particlePoolExplosion [i].GetComponent<Particle> ().force = force;
							_particlePoolExplosion [i].SetActive (true);
							return _particlePoolExplosion [i];
						}
			}
		return null;
	}
	

	public GameObject ActivePoolParticleGranade(float angle, float force){
		for (int i = 0; i < _particlePoolGranade.Length; i++){
						if (!_particlePoolGranade [i].activeInHierarchy) {
							_particlePoolGranade [i].GetComponent<Particle> ().angle = angle;
							_particlePoolGranade [i].GetComponent<Particle> ().force = force;
							_particlePoolGranade [i].SetActive (true);
							return _particlePoolGranade [i];
						}
			}
		return null;
	}
	
	public GameObject ActivePoolParticleVolcano(float angle, float force){
		for (int i = 0; i < _particlePoolVolcano.Length; i++){
						if (!_particlePoolVolcano [i].activeInHierarchy) {
							_particlePoolVolcano [i].GetComponent<Particle> ().angle = angle;
							_particlePoolVolcano [i].GetComponent<Particle> ().force = force;
							_particlePoolVolcano [i].SetActive (true);
							return _particlePoolVolcano [i];
						}
			}
		return null;
	}
	
	/// <summary>
	/// Deactivation alone makes the instance free for the Activate scans.
	/// </summary>
	public void DesactivePoolPartile(GameObject particle){
		particle.SetActive (false);
	}

	/// <summary>
	/// Spawns up to maxParticles at globalPosition, shifting each random angle by -90, so a range
	/// of 0 to 180 gives angles from -90 to 90. Stops early once the pool runs out. The position is
	/// set after activation, when OnEnable has already applied the impulse.
	/// </summary>
	public void particleGroup(int maxParticles, float angleMin, float angleMax , float force , Vector3 globalPosition,bool damage){
		for(int i = 0; i < maxParticles; i ++)
		{
			
			float angle = UnityEngine.Random.Range (angleMin, angleMax) - 90;
			
			GameObject particleItem =  ActivePoolParticleExplosion(angle,force);
			if (particleItem == null) return;
			particleItem.transform.position = globalPosition;
			
		}
	}
	
	/// <summary>
	/// Grenade counterpart of particleGroup, with the same angle shift and early stop.
	/// </summary>
	public void particleGroupGranade(int maxParticles, float angleMin, float angleMax , float force , Vector3 globalPosition,bool damage){
		for(int i = 0; i < maxParticles; i ++)
		{
			
			float angle = UnityEngine.Random.Range (angleMin, angleMax) - 90;
			
			
			GameObject particleItem =  ActivePoolParticleGranade(angle,force);
			if (particleItem == null) return;
			particleItem.transform.position = globalPosition;
			
		}
	}
}
}
