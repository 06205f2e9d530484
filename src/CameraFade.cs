/*
 * Fades a full-screen sprite between clear and black. FadeToBlack and FadeToLight set the duration
 * and end time and enable the component. Update then moves the alpha each frame and disables
 * itself when it finishes. FadeBlackThenLight chains both halves through the fade2 flag.
 */
#region

using UnityEngine;

#endregion

public class CameraFade : MonoBehaviour
{
    private UISprite fadeTexture;

    public bool isRunning;

    private bool alphaAdd = true;

    private float endTime;

    private float time = 1.0f;

    private bool fade2;
    private void Awake()
    {
        fadeTexture = GetComponent<UISprite>();

        fadeTexture.enabled = false;

        enabled = false;
    }

    private void Update()
    {
        // Disabling only stops later frames; this frame's fade step still runs below.
        if (!isRunning)
        {
            enabled = false;
        }

        if (alphaAdd) // its black -> alpha : 1 
        {
            if (fadeTexture.alpha > 0.99f)
            {
                // When chaining, the light half reuses the same duration as the black half, e.g.
                // FadeBlackThenLight(2) gives one second each.
                if (fade2)
                {
                    FadeToLight(time);
                    return;
                }
                isRunning = false;
                enabled = false;
            }
            // (endTime - Time.time)/time falls from 1 to 0 over the fade, so alpha rises from 0 to
            // 1.
            fadeTexture.alpha = Mathf.Lerp(1, 0, (endTime - Time.time)/time);
        }
        else
        {
            // After a fade to light, the sprite is hidden and the chain flag is cleared; after a
            // fade to black it stays enabled and opaque.
            if (fadeTexture.alpha < 0.01f)
            {
                isRunning = false;
                enabled = false;
                fadeTexture.enabled = false;
                fade2 = false;
            }
            fadeTexture.alpha = Mathf.Lerp(0, 1, (endTime - Time.time)/time);
        }
        
    }

    public void FadeBlackThenLight(float t = 1.0f)
    {
        fade2 = true;
        FadeToBlack(t*0.5f);
    }

    public void FadeToBlack(float t = 1.0f)
    {
        fadeTexture.alpha = 0;
        fadeTexture.enabled = true;
        time = t;
        endTime = t + Time.time;

        enabled = true;
        alphaAdd = true;
        isRunning = true;
    }
    /// <summary>
    /// Sets opaque black at once without starting a fade or enabling Update.
    /// </summary>
    public void ShowBlack()
    {
        fadeTexture.alpha = 1;
        fadeTexture.enabled = true;
    }
    public void FadeToLight(float t = 1.0f)
    {
        fadeTexture.alpha = 1;
        fadeTexture.enabled = true;
        time = t;
        endTime = t + Time.time;
        
        enabled = true;
        alphaAdd = false;
        isRunning = true;
    }
}
