/*
 * Holds one public playable flag and has no behavior of its own.
 */
using UnityEngine;

public class AwakingCannotPlay : MonoBehaviour {

    public bool playable;
}
