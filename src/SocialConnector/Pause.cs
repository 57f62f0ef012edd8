/*
 * Manages the battle's pause menu and its actions: pausing and resuming through timeScale, going
 * home or restarting after a filter fade, spending saved heal items, and a special attack that
 * charges over time. Awake reads the saved heal count and finds its scene dependencies by tag and
 * name. Update advances the special charge on each unpaused frame and pauses on right click. Each
 * special use upgrades its colors, trail and gear until the color list runs out, and Share
 * captures a screenshot through a dedicated camera before passing it to the share call.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace SocialConnector
{
    public class Pause : MonoBehaviour
    {
        [SerializeField] GameObject pauseCanvas = default;
        int healValue;
        [SerializeField] Collider specialCol = default;
        [SerializeField] ParticleSystem specialPar = default;
        [SerializeField] UnityEngine.UI.Button healButton = default;
        [SerializeField] UnityEngine.UI.Button spButton = default;
        [SerializeField] UnityEngine.UI.Text healTxt = default;
        ParticleSystem gearPs;
        Rigidbody2D gearRb;
        int specialCount;
        UnityEngine.UI.Slider specialSlider;
        UnityEngine.UI.Slider playerHP;
        CameraEffectController cec;
        Player player;
        [SerializeField] Color[] color = default;
        int specialNum;
        ParticleSystem specBurstPar;
        MeleeWeaponTrail mwt;
        /// <summary>
        /// This matches where CaptureScreenshot writes a relative file name on mobile platforms,
        /// which is the persistent data path.
        /// </summary>
        private string imagePath
        {
            get { return Application.persistentDataPath + "/image.png"; }
        }
        public GameObject scshoCam;

        private void Awake()
        {
            if (!ES2.Exists("heal"))
            {
                ES2.Save(0, "heal");
                healValue = 0;
            }
            else
            {
                healValue = ES2.Load<int>("heal");
            }
            // This only enables the button; with zero heals it keeps whatever interactable state
            // the scene gave it.
            if (healValue > 0)
            {
                healButton.interactable = true;
            }
            healTxt.text = "残り " + healValue;

            // These objects are found by tag or name, so each must exist and be active when the
            // scene loads. Find does not return inactive objects, which is why ScshoCam is
            // deactivated only after it has been found.
            GameObject gear = GameObject.FindWithTag("Gear");
            gearPs = gear.GetComponent<ParticleSystem>();
            gearRb = gear.GetComponent<Rigidbody2D>();
            playerHP = GameObject.Find("PlayerUI").GetComponent<UnityEngine.UI.Slider>();
            cec = GameObject.FindWithTag("System").GetComponent<CameraEffectController>();
            player = GameObject.FindWithTag("Player").GetComponent<Player>();
            specBurstPar = GameObject.Find("SpecialBurstPar").GetComponent<ParticleSystem>();
            mwt = GameObject.Find("Sword").GetComponent<MeleeWeaponTrail>();
            mwt._lifeTime = 0.5f;
            specialSlider = GameObject.Find("SpecialGage").GetComponent<UnityEngine.UI.Slider>();
            scshoCam = GameObject.Find("ScshoCam");
            scshoCam.SetActive(false);

        }
        private void Update()
        {
            if (Time.timeScale > 0)
            {
                // This counts frames, not seconds: at 60 fps a charge of 600 takes 10 s.
                specialCount++;
            }
            specialSlider.value = specialCount;
            // The count keeps rising past 600, so this equality fires once per charge until
            // Special resets it to 0.
            if (specialCount == 600)
            {
                spButton.interactable = true;
                gearPs.Play();
            }
            if (Input.GetMouseButtonDown(1))
            {
                Pausing();
            }
        }

        public void Pausing()
        {
            // Pausing is refused while the paper filter is active, e.g. during the fade before
            // Home or Restart loads a scene.
            if (!cec.paper3.isActiveAndEnabled)
            {
                Time.timeScale = 0;
                pauseCanvas.SetActive(true);
            }
        }

        public void Play()
        {
            Time.timeScale = 1;
            pauseCanvas.SetActive(false);
        }

        public void Home()
        {
            StartCoroutine(HomeCor());
        }

        IEnumerator HomeCor()
        {
            // timeScale must be back at 1 first, because WaitForSeconds uses scaled time and would
            // never finish while paused.
            Time.timeScale = 1;
            cec.EnableEffect();
            cec.ResetFloat(2f);
            yield return new WaitForSeconds(2f);

            SceneManager.LoadScene("Menu");
        }

        public void Restart()
        {
            StartCoroutine(RestartCor());
        }

        IEnumerator RestartCor()
        {
            Time.timeScale = 1;

            cec.EnableEffect();
            cec.ResetFloat(2f);
            yield return new WaitForSeconds(2f);

            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }

        public void Heal()
        {
            // Slider.value is clamped to the slider's range, so healing at full HP still uses up
            // an item.
            playerHP.value += 30;
            healValue--;
            healTxt.text = "残り " + healValue;
            ES2.Save(healValue, "heal");
            if (healValue <= 0)
            {
                healButton.interactable = false;
            }
        }

        public void Special()
        {
            gearPs.Stop();
            StartCoroutine(SpecialCor());
            spButton.interactable = false;
            // Resetting the count restarts the charge, and Play unpauses the game and hides the
            // pause canvas.
            specialCount = 0;
            Play();
        }

        IEnumerator SpecialCor()
        {
            player.muteki = true;
            player.mutekiImage.SetActive(true);
            // Upgrades apply only while specialNum still indexes a color, and later specials reuse
            // the last settings. For example, the second use sets the trail lifetime to 1.5 and
            // brings the total gear drag reduction to 0.4.
            if (specialNum < color.Length)
            {
                var main = specialPar.main;
                main.startColor = color[specialNum];

                // main is a struct accessor that writes through to its particle system, so reusing
                // the variable for the second system is enough.
                main = specBurstPar.main;
                main.startColor = color[specialNum];

                gearRb.angularDrag -= 0.2f;

                mwt._colors[0] = color[specialNum];
                mwt._lifeTime = specialNum + 0.5f;

                specialNum++;
            }
            specialPar.Play();
            specBurstPar.Play();
            // The collider is pulsed on for 16 windows of 0.05 s, with a frame off between them,
            // registering fresh hits each time.
            for (int i = 0; i < 16; i++)
            {
                specialCol.enabled = true;
                yield return new WaitForSeconds(0.05f);
                specialCol.enabled = false;
                yield return null;
            }
            player.muteki = false;
            player.mutekiImage.SetActive(false);
        }

        public void Share()
        {
            StartCoroutine(ShareCor());
        }

        IEnumerator ShareCor()
        {
            // Both branches run the same steps. They show the screenshot camera and wait a frame
            // so it renders, then capture. They wait another frame before hiding the camera
            // because the capture is taken at the end of the frame, then yield once more before
            // sharing.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                scshoCam.SetActive(true);
                yield return null;



                ScreenCapture.CaptureScreenshot("image.png");
                yield return null;

                scshoCam.SetActive(false);
                string message = "戦闘中！ #FlowerBlade2 ";  // Xに表示させるテキスト
                string URL = "https://game-site.example/flowerblade2";     //　FlowerBladeのURL。おすすめアプリだと表示されてしまうので直接記入しました

                yield return null;
                //Xでシェアを実行する命令を出している部分
                SocialConnector.Share(message, URL, imagePath);
            }
            else
            {
                scshoCam.SetActive(true);
                yield return null;



                ScreenCapture.CaptureScreenshot("image.png");
                yield return null;

                scshoCam.SetActive(false);
                string message = "戦闘中！ #FlowerBlade2 ";  // Xに表示させるテキスト
                string URL = "https://game-site.example/flowerblade2";     //　FlowerBladeのURL。おすすめアプリだと表示されてしまうので直接記入しました

                yield return null;
                //Xでシェアを実行する命令を出している部分
                SocialConnector.Share(message, URL, imagePath);
            }
        }
    }
}
