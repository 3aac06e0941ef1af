using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Plays the logo fade on the title screen. m_imageAlpha is a cover image whose alpha is lowered to
/// reveal what is under it and raised to hide it again.
/// </summary>
public class LogoAnimation : MonoBehaviour 
{
    [SerializeField]
    private Image m_imageAlpha;

    [SerializeField]
    private Image m_titleImage;

    [SerializeField]
    private Text m_textDescription;

    /// <summary>
    /// Seconds for one full fade between alpha 0 and 1 at a steady frame rate.
    /// </summary>
    [SerializeField]
    private float m_fadeInOutDuration = 1.0f;

    //---------------------------------------------------------------------------------------------
	public IEnumerator PlayLogoAnimation(System.Action taskDone)
    {
        // Hidden until the logo sequence finishes, so the title image does not show through the
        // fade.
        m_titleImage.enabled = false;

        // waiting for other UI to load
        yield return new WaitForSeconds(0.5f);

        // Reveal the logo, hold for 0.1 s, then cover it again.
        yield return StartCoroutine(EnableLogoAnimation());        
    
        // for a few moment
        yield return new WaitForSeconds(0.1f);

        yield return StartCoroutine(DisableLogoAnimation());

        // fadeout delay
        yield return null;

        // Shows the title image, then fires the callback if one was given.
        SetTitleImage();

        if (taskDone != null)
            taskDone();
    }

    public void SetTitleImage()
    {
        m_titleImage.enabled = true;
    }

    /// <summary>
    /// Sets the status message shown on the title screen.
    /// </summary>
    public void SetDescriptionMessage(string text)
    {
        m_textDescription.text = text;
    }

    IEnumerator EnableLogoAnimation()
    {
        Color color = m_imageAlpha.color;

        // Alpha per second. For example, a duration of 0.5 gives 2 per second, so a fade from 1
        // to 0 takes about 0.5 s.
        float fadeSpeed = 1.0f / m_fadeInOutDuration;

        // Fade out color
        while (color.a > 0.0f)
        {
            // Yielding first means each step uses the frame time that has just passed.
            yield return null;        

            // The last step usually overshoots below 0, which is why alpha is forced to 0 after
            // the loop.
            color.a -= (Time.deltaTime * fadeSpeed);

            m_imageAlpha.color = color;
        }

        // to be sure
        color.a = 0.0f;
        m_imageAlpha.color = color;
        
        yield return null;
    }

    IEnumerator DisableLogoAnimation()
    {
        // Same rate as the reveal, so covering the logo again takes just as long.
        Color color = m_imageAlpha.color;

        float fadeSpeed = 1.0f / m_fadeInOutDuration;

        // Fade in color
        while (color.a < 1.0f)
        {
            yield return null;
            
            // Overshoot above 1 is clamped after the loop.
            color.a += (Time.deltaTime * fadeSpeed);

            m_imageAlpha.color = color;
        }

        // to be sure
        color.a = 1.0f;
        m_imageAlpha.color = color;
     
        yield return null;
    }
}
