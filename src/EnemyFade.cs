/*
 * Hides a ghost enemy again when its EnemyOrb child stays inactive for fadeDelay seconds. At that
 * point the ghost disappears, the orb is made visible and active, and every child tagged Weakpoint
 * is switched off. The timer runs only while the ghost is alive and isActive is set. It restarts
 * when the orb is active or a bullet hits.
 */
using UnityEngine;

public class EnemyFade : MonoBehaviour
{
    public float fadeDelay = 5f;
    float fadeTimer = 0f;
    public bool isActive = true;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (!gameObject.GetComponent<EnemyGhost>().isDead)
        {
            if (gameObject.transform.FindChild("EnemyOrb"))
            {
                if ((!gameObject.transform.FindChild("EnemyOrb").GetComponent<EnemyOrb>().IsActive()) && (isActive))
                {
                    fadeTimer += Time.deltaTime;
                    // With fadeDelay 5 at 60 frames per second, this fires after about 300
                    // inactive frames.
                    if (fadeTimer >= fadeDelay)
                    {
                        this.GetComponent<EnemyGhost>().Disappear();
                        iTween.FadeTo(gameObject.transform.FindChild("EnemyOrb").gameObject, 1f, 0f);
                        gameObject.transform.FindChild("EnemyOrb").GetComponent<EnemyOrb>().setIsActive(true);

                        // The result includes this object's own transform and nested children, and
                        // only those tagged Weakpoint are switched off.
                        Transform[] weakPoints = gameObject.transform.GetComponentsInChildren<Transform>();

                        foreach (var w in weakPoints)
                        {
                            if (w.CompareTag("Weakpoint"))
                            {
                                w.GetComponent<EnemyWeakpoint>().SetActivate(false);
                            }
                        }

                        fadeTimer = 0f;
                    }
                }
                else if (gameObject.transform.FindChild("EnemyOrb").GetComponent<EnemyOrb>().IsActive())
                {
                    // Shown again, the orb's next wait starts from zero.
                    fadeTimer = 0f;
                }
            }
        }
    }

    //Reset fade if triggered by bullet
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Bullet"))
        {
            isActive = true;
            fadeTimer = 0f;
        }
    }
}
