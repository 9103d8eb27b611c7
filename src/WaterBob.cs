/*
 * Bobs the object around its starting local position, moving each axis by its own sine wave of
 * game time.
 */
using UnityEngine;

public class WaterBob : MonoBehaviour
{
    public Vector3 bobAmount, bobSpeed;
    private Vector3 startPos, targetPos;

	// Use this for initialization
	void Start () {
        startPos = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
        // Each axis swings between start ± bobAmount, with period 2π / bobSpeed seconds. A zero
        // amount keeps that axis still.
        this.targetPos = new Vector3(this.startPos.x + this.bobAmount.x * Mathf.Sin(Time.time * this.bobSpeed.x),
            this.startPos.y + this.bobAmount.y * Mathf.Sin(Time.time * this.bobSpeed.y),
            this.startPos.z + this.bobAmount.z * Mathf.Sin(Time.time * this.bobSpeed.z));
        transform.localPosition = this.targetPos;
	}
}
