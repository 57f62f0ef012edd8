/*
 * Moves a pooled down-attack projectile forward every frame and deactivates it after lifeTime
 * seconds, which returns it to the player's pool. Each contact with an enemy switches its collider
 * off for tadan seconds, so hits repeat at that interval.
 */
using UnityEngine;
using System.Collections;

/*
 * ショートダウンとロングダウンの攻撃制御をするクラス
 * 
 * 
 */

public class Shot : MonoBehaviour
{

    public float lifeTime;
    public float speed;
    public float tadan; 
    Collider col;
    
    // 初期化
    void Awake()
    {
        col = GetComponent<Collider>();
    }

    private void OnEnable()
    {
        StartCoroutine(Destro());
    }

    IEnumerator Destro()
    {
        col.enabled = true;
        yield return new WaitForSeconds(lifeTime);

        gameObject.SetActive(false);
    }
    void Update()
    {
        if (Time.timeScale > 0)
        {
            // Speed is in units per frame, not per second.
            transform.position += transform.forward * speed;
        }
    }

    IEnumerator TDNHit()
    {
        col.enabled = false;
        yield return new WaitForSeconds(tadan);
        col.enabled = true;
    }
    private void OnTriggerEnter(Collider other)
    {
        // 敵との当たり判定
        if (other.CompareTag("Enemy"))
        {
            StartCoroutine(TDNHit());
        }
    }

}
