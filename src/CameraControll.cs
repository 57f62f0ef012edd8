/*
 * Caches the main camera's starting position in Start and offers a shake coroutine that moves the
 * camera back there afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class CameraControll : MonoBehaviour {

    Transform player, enemy;

    Vector3 origin;

    public float nearSize;
    public float distSize;

    bool shaking;

    Transform cameratra;
    void Start () {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        enemy = GameObject.FindGameObjectWithTag("Enemy").transform;

        origin = Camera.main.transform.position;

        cameratra = Camera.main.transform;
	}

    public IEnumerator Shaking(float shakeTime, float shakeValue)
    {
        // Shakes with vibrato 10 and randomness 90, fading out; the camera returns only after
        // twice shakeTime, e.g. a 0.2 s shake starts returning at 0.4 s and takes 0.3 s.
        cameratra.DOShakePosition(shakeTime, shakeValue, 10, 90f, false, true);
        yield return new WaitForSeconds(shakeTime * 2);
        cameratra.DOMove(origin, 0.3f);
    }
}
