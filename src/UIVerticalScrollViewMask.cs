/*
 * Adds two 24-unit-tall edge images, built from one prefab, to a vertical ScrollRect. They are
 * sized to the scroll width and placed at the top and bottom edges, with the bottom one mirrored
 * vertically. The vertical normalized scroll position decides which images show: the top one is
 * hidden at the very top and the bottom one at the very bottom. The view starts with the top image
 * hidden and the bottom image shown.
 */
using UnityEngine;
using UnityEngine.UI;
using PelbeLor.Library;

[RequireComponent(typeof(ScrollRect))]
public class UIVerticalScrollViewMask : MonoBehaviour {

    private ScrollRect      m_scrollRect        = null;
    private Image           m_imageTopMask      = null;
    private Image           m_imageBottomMask   = null;

    [SerializeField]
    private Vector2         m_adjustTopMaskPosition;

    [SerializeField]
    private Vector2         m_adjustBottomMaskPosition;

    private void Awake()
    {
        m_scrollRect = GetComponent<ScrollRect>();

        generateMaskImages();
        resizingMaskImages();

        updateEnableMaskImages(false, true);
    }

    private void generateMaskImages()
    {
        GameObject original = TMonoSingleton<ResourceManager>.Instance.Load<GameObject>("Prefabs/UI/Vertical ScrollView Mask Image");
        
        // Both images are parented to this object without keeping world position, so
        // resizingMaskImages places them in its local space.
        m_imageTopMask      = InstantiationHelper.Instantiate<Image>(original, transform, false);
        m_imageBottomMask   = InstantiationHelper.Instantiate<Image>(original, transform, false);
    }

    private void resizingMaskImages()
    {
        RectTransform rectTransformScroll   = m_scrollRect.GetComponent<RectTransform>();
        float maskImageHeight               = 24.0f;

        Vector2 imageMaskSize                = new Vector2(rectTransformScroll.sizeDelta.x, maskImageHeight);
        // Half the view height minus half the image height puts the image against the edge; a
        // 400-tall view gives y = 200 - 12 = 188 for the top and -188 for the bottom, before the
        // serialized adjustments are added.
        Vector2 topImageMaskPos             = new Vector2(m_adjustTopMaskPosition.x, (rectTransformScroll.sizeDelta.y * 0.5f) - (maskImageHeight * 0.5f) + m_adjustTopMaskPosition.y);
        Vector2 bottomImageMaskPos          = new Vector2(m_adjustBottomMaskPosition.x, (-rectTransformScroll.sizeDelta.y * 0.5f) + (maskImageHeight * 0.5f) + m_adjustBottomMaskPosition.y);
        
        m_imageTopMask.rectTransform.anchoredPosition = topImageMaskPos;
        m_imageTopMask.rectTransform.sizeDelta = imageMaskSize;
        
        m_imageBottomMask.rectTransform.anchoredPosition = bottomImageMaskPos;
        m_imageBottomMask.rectTransform.sizeDelta = imageMaskSize;
        // Flipping y mirrors the same graphic so it faces the opposite edge.
        m_imageBottomMask.rectTransform.localScale = new Vector3(1.0f, -1.0f, 1.0f);
    }

    private void OnEnable()
    {
        // The listener is added in OnEnable and removed in OnDisable, so re-enabling does not
        // stack duplicate listeners.
        m_scrollRect.onValueChanged.AddListener(onValueChanged);
    }

    private void OnDisable()
    {
        m_scrollRect.onValueChanged.RemoveListener(onValueChanged);
    }

    private void onValueChanged(Vector2 pos)
    {
        // pos.y 1 (top) hides the top image and shows the bottom one, 0 does the reverse, and 0.5
        // shows both.
        updateEnableMaskImages((pos.y < 1.0f), (pos.y > 0.0f));
    }

    private void updateEnableMaskImages(bool top, bool bottom)
    {
        m_imageTopMask.enabled      = top;
        m_imageBottomMask.enabled   = bottom;
    }
}
