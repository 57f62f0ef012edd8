/*
 * Shows floating damage numbers for an enemy. Awake fills a pool of 30 hidden Text objects under
 * the DamageValue canvas. DamageCor takes the first hidden one, puts it at the hit point with the
 * damage value, tweens it up 2 units over one second, then hides it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Bamboo : MonoBehaviour
{
    private Enemy enemy;

    private Object damageHyoji;
    private GameObject canvas;
    private Text[] damages;

    void Awake()
    {
        enemy = GetComponent<Enemy>();
        damageHyoji = Resources.Load("DamageHyoji");
        canvas = GameObject.Find("DamageValue");

        damages = new Text[30];
        for (int i = 0; i < 30; i++)
        {
            GameObject dh = Instantiate(damageHyoji, canvas.transform) as GameObject;
            damages[i] = dh.GetComponent<Text>();
            damages[i].enabled = false;
        }
    }

    public IEnumerator DamageCor(float f, Vector3 pos)
    {
        // Damage scales the raw value by the gear's spin. The cast truncates the result, so 12.9
        // is shown as 12.
        int damage = (int)enemy.Damage(f);

        foreach ( Text t in damages)
        {
            // When all 30 texts are in use, the loop finds no free slot and this hit shows no
            // number.
            if ( !t.enabled )
            {
                t.enabled = true;
                t.transform.position = pos;
                t.text = damage.ToString();
                t.transform.DOMoveY(pos.y + 2f, 1).SetEase(Ease.Linear);

                yield return new WaitForSeconds(1);
                t.enabled = false;
                break;
            }
        }
    }
}
