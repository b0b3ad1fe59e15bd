/*
 * Fades a UISprite curtain between clear and opaque. DoFadeOut and DoFadeIn pick the direction and
 * a per-second rate, and FixedUpdate then steps the alpha each tick, clamping it at the end.
 */
using UnityEngine;

public class LHFadeOut : MonoBehaviour 
{
    public enum eFadeOutMode
    {
        Normal,
        FadeOut,
        Fade,
        FadeIn,
    }

    public eFadeOutMode FadeOutMode;

    public UISprite BlackCurtain;

    public float FadeInOutSpeed = 1.0f;

    void Awake()
    {
        BlackCurtain.alpha = 0.0f;
    }
    public void DoFadeOut(float fadeInOutTime)
    {
        FadeOutMode = eFadeOutMode.FadeOut;
        // The rate is the inverse of the duration, so a 2-second fade gives 0.5 alpha per second;
        // a duration of zero falls back to a one-second fade.
        FadeInOutSpeed = (0.0f == fadeInOutTime)? 1.0f : 1.0f / fadeInOutTime;
    }
    public void DoFadeIn(float fadeInOutTime)
    {
        FadeOutMode = eFadeOutMode.FadeIn;
        FadeInOutSpeed = (0.0f == fadeInOutTime)? 1.0f : 1.0f / fadeInOutTime;
    }
    public void DoClearCurtain()
    {
        BlackCurtain.alpha = 0.0f;
    }
    public void DoBlackCurtain()
    {
        BlackCurtain.alpha = 1.0f;
    }
    private void FixedUpdate()
    {
        // Normal and Fade modes leave alpha untouched, and reaching the clamp does not change the
        // mode.
        if(eFadeOutMode.FadeOut == FadeOutMode)
        {
            BlackCurtain.alpha += Time.deltaTime * FadeInOutSpeed;
            BlackCurtain.alpha = Mathf.Min(1.0f, BlackCurtain.alpha);
        }
        else if(eFadeOutMode.FadeIn == FadeOutMode)
        {
            BlackCurtain.alpha -= Time.deltaTime * FadeInOutSpeed;
            BlackCurtain.alpha = Mathf.Max(0.0f, BlackCurtain.alpha);
        }
    }
}
