// Stand-in for Camera Filter Pack's image effects: nothing is rendered, the scripts only set
// their values and switch them on and off.
using UnityEngine;

public class CameraFilterPack_Drawing_Paper3 : MonoBehaviour
{
    public float Pencil_Correction;
    public float Fade_With_Original;
    public float Corner_Lose;
}

public class CameraFilterPack_3D_Inverse : MonoBehaviour
{
}
