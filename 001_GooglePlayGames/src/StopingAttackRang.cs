using UnityEngine;

public class StopingAttackRang : MonoBehaviour {

	
	private DeadLineController deadLine;

	private Transform player;

	// Use this for initialization
	void Start () {
		deadLine =  GetComponentInParent<DeadLineController> ();
		player = GameObject.Find ("Player").transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Follows only the player's x; y and z stay fixed.
		transform.position = new Vector3 (player.position.x, transform.position.y,  transform.position.z);
	}
}
