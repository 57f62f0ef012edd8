/*
 * Holds a single public damage value on a component.
 */
using UnityEngine;

public class EnemyAttack : MonoBehaviour
{
    public float damage;
}
