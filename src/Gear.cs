using UnityEngine;

public class Gear : MonoBehaviour {
    public Rigidbody2D rb2D;
    public float maxSpeed;
	public void Accel (float value)
    {
        // Torque is scaled down by 200, so Accel(400) gives an impulse of 2.
        rb2D.AddTorque(value / 200, ForceMode2D.Impulse);
    }


    // Update is called once per frame
    void Update () {
        
    }
}
