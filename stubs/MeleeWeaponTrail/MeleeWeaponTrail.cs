// Stand-in for the MeleeWeaponTrail sword-trail renderer: nothing is drawn, it holds the values
// the scripts set.
using UnityEngine;

public class MeleeWeaponTrail : MonoBehaviour
{
    public bool Emit;
    public float _lifeTime;
    public Color[] _colors;
}
