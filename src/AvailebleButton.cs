/*
 * Makes the attached button interactable when a saved clear count of at least i - 1 exists, e.g. i
 * = 3 needs 2 clears.
 */
using UnityEngine;
using UnityEngine.UI;

public class AvailebleButton : MonoBehaviour {

    [SerializeField] int i = default;

    // Use this for initialization
    private void Awake()
    {
        if (ES2.Exists("clear") && ES2.Load<int>("clear") >= i - 1)
        {
            GetComponent<Button>().interactable = true;
        }
    }
}
