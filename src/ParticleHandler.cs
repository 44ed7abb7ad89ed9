/*
 * Plays and stops the nitro and exhaust particle systems and switches the smoke emitters of six
 * bikes under CharacterHolder, addressed by bike numbers 1 to 6. Awake looks up every effect once
 * by scene path and caches it in three arrays, after which the public methods only index those
 * arrays. Bikes 1 and 3 have two nitro and two exhaust systems each and the others one, so bike
 * numbers map to array indexes through fixed branches rather than arithmetic. Any bike number
 * outside 1 to 6 is ignored by every method that takes one.
 */
using UnityEngine;

public class ParticleHandler : MonoBehaviour
{
	/// <summary>
	/// Overwritten in each Awake, so it refers to the last ParticleHandler awakened.
	/// </summary>
	public static ParticleHandler instance;
		
	/// <summary>
	/// Index layout, shared with _exhaustParticle: bike 1 uses 0 and 1, bike 2 uses 2, bike 3 uses
	/// 3 and 4, and bikes 4, 5 and 6 use 5, 6 and 7.
	/// </summary>
	private ParticleSystem[] _nitroParticle = new ParticleSystem[8];
	private ParticleSystem[] _exhaustParticle = new ParticleSystem[8];
	/// <summary>
	/// Legacy ParticleEmitter components driven through their emit flag; index i belongs to bike i
	/// + 1.
	/// </summary>
	private ParticleEmitter[] _smokeParticle = new ParticleEmitter[6];

	void Awake()
	{
		instance = this;
		// GameObject.Find returns null for a missing or inactive object, and GetComponent on that
		// null throws, so every listed object must exist and be active when Awake runs.
		_nitroParticle[0] = GameObject.Find("CharacterHolder/Bike1/Nitro").GetComponent<ParticleSystem>();
		_nitroParticle[1] = GameObject.Find("CharacterHolder/Bike1/Nitro1").GetComponent<ParticleSystem>();
		_nitroParticle[2] = GameObject.Find("CharacterHolder/Bike2/Nitro").GetComponent<ParticleSystem>();
		_nitroParticle[3] = GameObject.Find("CharacterHolder/Bike3/Nitro").GetComponent<ParticleSystem>();
		_nitroParticle[4] = GameObject.Find("CharacterHolder/Bike3/Nitro1").GetComponent<ParticleSystem>();
		_nitroParticle[5] = GameObject.Find("CharacterHolder/Bike4/Nitro").GetComponent<ParticleSystem>();
		_nitroParticle[6] = GameObject.Find("CharacterHolder/Bike5/Nitro").GetComponent<ParticleSystem>();
		_nitroParticle[7] = GameObject.Find("CharacterHolder/Bike6/Nitro").GetComponent<ParticleSystem>();
		
		_exhaustParticle[0] = GameObject.Find("CharacterHolder/Bike1/Exhaust").GetComponent<ParticleSystem>();
		_exhaustParticle[1] = GameObject.Find("CharacterHolder/Bike1/Exhaust1").GetComponent<ParticleSystem>();
		_exhaustParticle[2] = GameObject.Find("CharacterHolder/Bike2/Exhaust").GetComponent<ParticleSystem>();

		_exhaustParticle[3] = GameObject.Find("CharacterHolder/Bike3/Exhaust").GetComponent<ParticleSystem>();
		_exhaustParticle[4] = GameObject.Find("CharacterHolder/Bike3/Exhaust1").GetComponent<ParticleSystem>();
		_exhaustParticle[5] = GameObject.Find("CharacterHolder/Bike4/Exhaust").GetComponent<ParticleSystem>();
		_exhaustParticle[6] = GameObject.Find("CharacterHolder/Bike5/Exhaust").GetComponent<ParticleSystem>();
		_exhaustParticle[7] = GameObject.Find("CharacterHolder/Bike6/Exhaust").GetComponent<ParticleSystem>();
		
		// Builds each path from the loop index: i = 0 gives Bike1/Smoke_old, up to i = 5 giving
		// Bike6/Smoke_old.
		for (int i = 0; i < _smokeParticle.Length; i++)
			_smokeParticle[i] = GameObject.Find("CharacterHolder/Bike"+(i+1)+"/Smoke_old").GetComponent<ParticleEmitter>();
	}
	
	
	void Start()
	{
		
	}
	
	void Update()
	{
		
	}
	
	/// <summary>
	/// Fires the nitro.
	/// </summary>
	/// <param name="bikeNumber">Bike number.</param>
	public void FireNitro(int bikeNumber)
	{
		// Both systems of bikes 1 and 3 are played together.
		if (bikeNumber == 1) {
			_nitroParticle[0].Play();
			_nitroParticle[1].Play();
		} else if (bikeNumber == 2) {
			_nitroParticle[2].Play();
		} else if (bikeNumber == 3) {
			_nitroParticle[3].Play();
			_nitroParticle[4].Play();
		} else if (bikeNumber == 4) {
			_nitroParticle[5].Play();
		} else if (bikeNumber == 5) {
			_nitroParticle[6].Play();
		} else if (bikeNumber == 6) {
			_nitroParticle[7].Play();
		}
	}
	
	/// <summary>
	/// Stops the nitro.
	/// </summary>
	/// <param name="bikeNumber">Bike number.</param>
	public void StopNitro(int bikeNumber)
	{
		// Mirrors FireNitro's index mapping, stopping both systems for bikes 1 and 3.
		if (bikeNumber == 1) {
			_nitroParticle[0].Stop();
			_nitroParticle[1].Stop();
		} else if (bikeNumber == 2) {
			_nitroParticle[2].Stop();
		} else if (bikeNumber == 3) {
			_nitroParticle[3].Stop();
			_nitroParticle[4].Stop();
		} else if (bikeNumber == 4) {
			_nitroParticle[5].Stop();
		} else if (bikeNumber == 5) {
			_nitroParticle[6].Stop();
		} else if (bikeNumber == 6) {
			_nitroParticle[7].Stop();
		}
	}
	
	/// <summary>
	/// Fires the exhaust.
	/// </summary>
	/// <param name="bikeNumber">Bike number.</param>
	public void FireExhaust(int bikeNumber)
	{
		if (bikeNumber == 1) {
			_exhaustParticle[0].Play();
			_exhaustParticle[1].Play();
		} else if (bikeNumber == 2) {
			_exhaustParticle[2].Play();
		} else if (bikeNumber == 3) {
			_exhaustParticle[3].Play();
			_exhaustParticle[4].Play();
		} else if (bikeNumber == 4) {
			_exhaustParticle[5].Play();
		} else if (bikeNumber == 5) {
			_exhaustParticle[6].Play();
		} else if (bikeNumber == 6) {
			_exhaustParticle[7].Play();
		}
	}
	
	/// <summary>
	/// Stops the exhaust.
	/// </summary>
	/// <param name="bikeNumber">Bike number.</param>
	public void StopExhaust(int bikeNumber)
	{
		if (bikeNumber == 1) {
			_exhaustParticle[0].Stop();
			_exhaustParticle[1].Stop();
		} else if (bikeNumber == 2) {
			_exhaustParticle[2].Stop();
		} else if (bikeNumber == 3) {
			_exhaustParticle[3].Stop();
			_exhaustParticle[4].Stop();
		} else if (bikeNumber == 4) {
			_exhaustParticle[5].Stop();
		} else if (bikeNumber == 5) {
			_exhaustParticle[6].Stop();
		} else if (bikeNumber == 6) {
			_exhaustParticle[7].Stop();
		}
	}
	
	/// <summary>
	/// Starts the smoke.
	/// </summary>
	/// <param name="bikeNumber">Bike number.</param>
	public void StartSmoke(int bikeNumber)
	{
		// Turns on the smoke of every bike except the given one, leaving that bike's own emitter
		// as it was. Example: bikeNumber 3 sets indexes 0, 1, 3, 4 and 5 and skips index 2.
		if (bikeNumber == 1) {
			_smokeParticle[1].emit = true;
			_smokeParticle[2].emit = true;
			_smokeParticle[3].emit = true;
			_smokeParticle[4].emit = true;
			_smokeParticle[5].emit = true;
		} else if (bikeNumber == 2) {
			_smokeParticle[0].emit = true;
			_smokeParticle[2].emit = true;
			_smokeParticle[3].emit = true;
			_smokeParticle[4].emit = true;
			_smokeParticle[5].emit = true;
		} else if (bikeNumber == 3) {
			_smokeParticle[0].emit = true;
			_smokeParticle[1].emit = true;
			_smokeParticle[3].emit = true;
			_smokeParticle[4].emit = true;
			_smokeParticle[5].emit = true;
		} else if (bikeNumber == 4) {
			_smokeParticle[0].emit = true;
			_smokeParticle[1].emit = true;
			_smokeParticle[2].emit = true;
			_smokeParticle[4].emit = true;
			_smokeParticle[5].emit = true;
		} else if (bikeNumber == 5) {
			_smokeParticle[0].emit = true;
			_smokeParticle[1].emit = true;
			_smokeParticle[2].emit = true;
			_smokeParticle[3].emit = true;
			_smokeParticle[5].emit = true;
		} else if (bikeNumber == 6) {
			// Same pattern for bike 6: every index but 5, listed in a different order.
			_smokeParticle[1].emit = true;
			_smokeParticle[2].emit = true;
			_smokeParticle[3].emit = true;
			_smokeParticle[4].emit = true;
			_smokeParticle[0].emit = true;
		}
	}

	/// <summary>
	/// Stops the smoke.
	/// </summary>
	public void StopSmoke()
	{
		// Turns off all six emitters regardless of which bike started them; there is no per-bike
		// stop.
		_smokeParticle[0].emit = false;
		_smokeParticle[1].emit = false;
		_smokeParticle[2].emit = false;
		_smokeParticle[3].emit = false;
		_smokeParticle[4].emit = false;
		_smokeParticle[5].emit = false;
	}
	
}
