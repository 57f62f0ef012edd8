/*
 * Activates the fire object at start when the saved "fire" flag exists and is true.
 */
using UnityEngine;

public class HitFire : MonoBehaviour {

    [SerializeField] GameObject fire = default;
	// Use this for initialization
	void Start () {
        if(ES2.Exists("fire")&& ES2.Load<bool>("fire"))
        {
            fire.SetActive(true);
        }
	}

}
