/*
 * An obstacle that starts a countdown when a Fire-tagged trigger touches it or when Burn is
 * called, then hides its renderer. The spawn hooks reset it so a pooled copy can be reused.
 */
using UnityEngine;

public class BurnableObstacle : MonoBehaviour {
	
	public bool burn;
	public float hideDelay = 0.1f;
	public ParticleSystem burnParticles = null;
	
	private float _hideDelay;
	
	void Start () {
		OnSpawn();
	}
	
	void OnSpawn()
	{
		_hideDelay  = hideDelay;
		burn = false;
		renderer.enabled = true;
	}
	
	void OnDespawn()
	{
		if(burnParticles != null)
		{
			burnParticles.Clear();
		}
	}
	
	void Update () 
	{
		if(burn)
		{	
			_hideDelay-= Time.deltaTime;
		}
		// A hideDelay of zero or less hides the object even when it has not burned.
		if(_hideDelay <= 0)
		{
			renderer.enabled = false;
		}
	}
	
	void OnTriggerEnter(Collider triggerCollider)
	{
		if(triggerCollider.gameObject.CompareTag("Fire"))
		{
			Burn();
		}
	}
	
	public void Burn()
	{
		GameDirector.instance.BurnObstacle();
		burn = true;
		if(burnParticles != null)
		{
			burnParticles.Emit(12);
		}
	}
}
