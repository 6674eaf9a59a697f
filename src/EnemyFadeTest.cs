/*
 * Pressing F toggles a ping-pong of AlphaValue between MinFadeValue and MaxFadeValue at FadeSpeed
 * per second. Turning it off leaves the value where it stopped.
 */
using UnityEngine;

public class EnemyFadeTest : MonoBehaviour
{
    private bool TestFade = false;
    private float AlphaValue = 1.0f;
    private bool Decrement = true;
    public float MaxFadeValue = 0.9f;
    public float MinFadeValue = 0.1f;
    public float FadeSpeed = 0.5f;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        //Test Button
        if (Input.GetKeyDown(KeyCode.F))
        {
            TestFade = !TestFade;
        }

        if (TestFade == true)
        {
            FadeInFadeOut();
        }
        else
        {
            StopFade();
        }
    }

    private void FadeInFadeOut()
    {
        // AlphaValue starts at 1 and falls first.
        if (Decrement == false)
        {
            AlphaValue += FadeSpeed * Time.deltaTime;
            // At speed 0.5, rising from 0.1 to 0.9 takes about 1.6 seconds, and the value can pass
            // the limit by one frame's step before it turns.
            if (AlphaValue > MaxFadeValue)
            {
                Decrement = true;
            }
        }
        else if (Decrement == true)
        {
            AlphaValue -= FadeSpeed * Time.deltaTime;
            if (AlphaValue < MinFadeValue)
            {
                Decrement = false;
            }
        }
    }

    private void StopFade()
    {
    }
}
