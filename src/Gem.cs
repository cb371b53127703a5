/*
 * Spins a collectible and, once inside a trigger tagged MaginiteEffectArea, pulls it toward that
 * trigger. The pull speed follows the player's speed times the multiplier. When the gem is close
 * it collects itself, and Collected reports the value to GameDirector by tag and returns the
 * object to the pool.
 */
using UnityEngine;

public class Gem : MonoBehaviour {
	public int gemValue = 0;
	private Vector3 _vectorTemp = Vector3.zero;
	public Transform meshTransform;
	public float rotationSpeed = 20;
	private bool _attractByMagnite;
	private Transform _target;
	public float magniteAttractionMultiplayer = 1.3f;
	private float _magniteAttractionSpeed;
	
	/// <summary>
	/// This clears the attraction state so that a pooled gem does not resume a previous pull.
	/// </summary>
	private void OnSpawn()
	{
		_attractByMagnite = false;
		_magniteAttractionSpeed = 0;
	}
	
	void FixedUpdate()
	{
		if(_attractByMagnite){
			_vectorTemp = _target.position - transform.position;
			// A squared distance under 2 means the gem is within about 1.41 units.
			if(_vectorTemp.sqrMagnitude < 2){ //Got to the character close enough
				Collected();
				// This path skips the player's own collision handling, so the gem sends the pickup
				// event to the character itself.
				GameDirector.instance.mainCharacter.SendMessage("OnCollectGem", SendMessageOptions.DontRequireReceiver);
			}else{
				_magniteAttractionSpeed = GameDirector.instance.mainCharacterController.effectiveSpeed * magniteAttractionMultiplayer;
				transform.Translate(_vectorTemp.normalized * _magniteAttractionSpeed * Time.fixedDeltaTime, Space.World);
			}
		}
		meshTransform.Rotate(Vector3.up, rotationSpeed * Time.fixedDeltaTime, Space.World);
	}
	
	public void Collected()
	{
		if(gameObject.CompareTag("Ruby")){
			GameDirector.instance.RubyCollected(gemValue);
		}else if(gameObject.CompareTag("Sapphire")){
			GameDirector.instance.SapphireCollected(gemValue);
		}else if(gameObject.CompareTag("Emerald")){
			GameDirector.instance.EmeraldCollected(gemValue);
		}else if(gameObject.CompareTag("Onyx")){
			GameDirector.instance.OnyxCollected(gemValue);
		}else if(gameObject.CompareTag("Diamond")){
			GameDirector.instance.DiamondCollected(gemValue);
		}
		
		GameObjectPool.DeSpawnObject(gameObject);
	}
	
	void OnTriggerEnter(Collider triggerCollider){ 
		if(triggerCollider.gameObject.CompareTag("MaginiteEffectArea")){
			_attractByMagnite = true;
			_target = triggerCollider.transform;
		}
	}
}
