/*
 * Steps through ten tutorial pages laid out 1000 units apart, advancing automatically whenever the
 * slider fills or when the player steps by hand, and loads the menu after the last page.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Tutrial : MonoBehaviour
{
    [SerializeField] GameObject tutrial = default;
    [SerializeField] UnityEngine.UI.Slider slider = default;
    [SerializeField] GameObject parent = default;
    int nowInt;
    // Update is called once per frame
    void Update()
    {
        // The slider fills by one step per unpaused frame, so page time depends on its max value
        // and the frame rate.
        if (Time.timeScale > 0)
            slider.value++;
        if (slider.value >= slider.maxValue)
        {
            slider.value = 0;
            InputRight();
        }
    }

    public void InputRight()
    {
        if (nowInt < 9)
        {
            slider.value = 0;
            nowInt++;
            // Page n sits at x = n × -1000 - 200, e.g. page 3 at -3200.
            tutrial.transform.DOLocalMoveX(nowInt * -1000 - 200, 0.3f);
        }
        else
        {
            SceneManager.LoadScene("Menu");
        }
    }

    public void InputLeft()
    {
        if (nowInt > 0)
        {
            slider.value = 0;
            nowInt--;
            tutrial.transform.DOLocalMoveX(nowInt * -1000 - 200, 0.3f);
        }
    }

    public void Falsing()
    {
        parent.SetActive(false);
        // Destroys only this component, which stops the auto-advance.
        Destroy(this);
    }
}
