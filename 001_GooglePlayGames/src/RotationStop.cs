using UnityEngine;

/* ｱｲﾃﾑの回転を止める */
public class RotationStop : MonoBehaviour {

	public Vector3 rotation = new Vector3 (45, 0, 0);

	// Update is called once per frame
	void Update () {
		// Resets rotation every frame so the parent's spin never shows.
		transform.rotation = Quaternion.Euler (rotation.x, rotation.y, rotation.z);	//	生成場所の回転角度を一定にする
	}
}
