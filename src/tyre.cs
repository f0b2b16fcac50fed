/*
 * Spins every listed wheel object each frame around a single local axis, chosen by the direction
 * setting, at a fixed rate that does not depend on frame rate.
 */
using UnityEngine;

public class tyre : MonoBehaviour {
	public GameObject[] wheelTransform;

	public enum directions{right, left,up,down};

	public directions direction;
	/// <summary>
	/// Degrees per second. It is multiplied by Time.deltaTime, so each frame adds speed × frame
	/// time.
	/// </summary>
	public float wheelRotationSpeed=200;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		foreach (GameObject wheel in wheelTransform)
		{

			if (direction == directions.right) {
				wheel.transform.Rotate (Vector3.right * wheelRotationSpeed * Time.deltaTime);
			}
			if (direction == directions.left) {
				wheel.transform.Rotate (Vector3.left * wheelRotationSpeed * Time.deltaTime);
			}
			if(direction == directions.down){
				wheel.transform.Rotate (Vector3.down * wheelRotationSpeed * Time.deltaTime);
			}
			if(direction==directions.up){
				wheel.transform.Rotate (Vector3.up * wheelRotationSpeed * Time.deltaTime);
			}

		}
	}
}
