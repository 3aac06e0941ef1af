/*
 * A card that shows a gold reward. SetRewardGold puts it into its default state, and its owner
 * then drives it through selection. Selected fires the owner's selectDone callback and plays the
 * "CardSelected" animator state. SelectDone tweens the card to its local origin and enlarges it,
 * and when that scale tween ends, iTween calls MoveCardToCenterDone, which passes the stored gold
 * to the selectAnimationDone callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIBettingCard : MonoBehaviour
{
    private enum AnimationType
    {
        None,
        Selected,
    }

    [SerializeField]
    private Text    m_textResult;

    [SerializeField]
    private Image   m_imageCard;

    [SerializeField]
    private Button  m_button;

    [SerializeField]    
    private Animator m_animator;

    [SerializeField]
    private Transform   m_defaultParent;

    [SerializeField]
    private Transform   m_selectedParent;

    private int         m_rewardGold;

    private Action      m_selectDone;
    private Action<int> m_selectAnimationDone;  
    private Action      m_animationDone;

    public bool IsInDeck { get; private set; }

    /// <summary>
    /// Resets everything the selection flow changes (animator state, result text visibility,
    /// parent, rotation, scale and button) so a reused card starts from the same state; "n0" adds
    /// group separators, so 12345 shows as "12,345" under an English culture.
    /// </summary>
    public void SetRewardGold(int gold)
    {
        m_rewardGold = gold;
        
        playAnimation(AnimationType.None);
        
        enableResultText(false);
        setResultText(string.Format("{0}", gold.ToString("n0")));
        moveDefaultParent();

        setCardLocalEulerAngles(Vector3.zero);
        setCardLocalScale(Vector3.one);

        EnableButton(false);
    }

    private void setResultText( string text )
    {
        m_textResult.text = text;
    }

    private void enableResultText(bool enable)
    {
        m_textResult.enabled = enable;
    }

    /// <summary>
    /// The same rotation is written to both the image and the card root, so a reset clears both.
    /// </summary>
    private void setCardLocalEulerAngles(Vector3 localEulerAngles)
    {
        m_imageCard.rectTransform.localEulerAngles = localEulerAngles;
        this.transform.localEulerAngles = localEulerAngles;
    }

    private void setCardLocalScale(Vector3 localScale)
    {
        m_imageCard.rectTransform.localScale = localScale;
        this.transform.localScale = localScale;
    }


    public void SetSelectDoneEvent(Action selectDone, Action<int> selectAnimationDone)
    {
        m_selectDone            = selectDone;
        m_selectAnimationDone   = selectAnimationDone;
    }

    private void moveDefaultParent()
    {
        // The local position is zeroed after reparenting so the card sits exactly at the default
        // parent's origin.
        this.transform.SetParent(m_defaultParent);
        this.transform.localPosition = Vector3.zero;   
    }

    public void EnableButton(bool enable)
    {
        m_button.enabled = enable;
    }

    /// <summary>
    /// SetParent with one argument keeps the world position, so the card does not jump on screen;
    /// SelectDone later tweens it to the new parent's origin.
    /// </summary>
    public void SetSelectedParent()
    {
        this.transform.SetParent(m_selectedParent);
        enableResultText(true);
    }

    public void SelectDone()
    {
        // Move and rotate run from 0.5 s to 1.0 s, then the scale to 1.2 runs from 1.0 s to 1.2 s;
        // MoveCardToCenterDone is called by name through "oncomplete", so renaming it breaks the
        // callback.
        iTween.MoveTo(this.gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "islocal", true, "delay", 0.5f, "time", 0.5f));
        iTween.RotateTo(this.gameObject, iTween.Hash("z", 0, "islocal", true, "delay", 0.5f, "time", 0.5f));
        iTween.ScaleTo(this.gameObject, iTween.Hash("x", 1.2f, "y", 1.2f, "islocal", true, "delay", 1.0f, "time", 0.2f, "oncompletetarget", this.gameObject, "oncomplete", "MoveCardToCenterDone"));
    }

    /// <summary>
    /// This is public because iTween invokes it by message name on this game object.
    /// </summary>
    public void MoveCardToCenterDone()
    {
        if (m_selectAnimationDone != null)
            m_selectAnimationDone(m_rewardGold);
    }

    public void Selected()
    {
        // The owner callback runs before the selection animation starts.
        if (m_selectDone != null)
            m_selectDone();

        playAnimation(AnimationType.Selected);
    }

    private void playAnimation(AnimationType type)
    {
        switch (type)
        {
            // Playing at normalized time 0 restarts the state even when the animator is already in
            // it.
            case AnimationType.None             : m_animator.Play("DefaultCard", 0, 0.0f);      break;
            case AnimationType.Selected         : m_animator.Play("CardSelected", 0, 0.0f);     break;
        }
    }
}
