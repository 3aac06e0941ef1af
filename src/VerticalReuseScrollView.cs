/*
 * Vertical specialisation of AbstractReuseScrollViewHelper. It maps the single-axis size and
 * position overrides onto the y axis of the content and scroll-view RectTransforms and places
 * cells along y only. It supplies a direction of -1 and probe positions one interval above the
 * first cell and one interval below the last.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class VerticalReuseScrollView : AbstractReuseScrollViewHelper
{
    public VerticalReuseScrollView(int dataCount, ScrollRect scrollView, GameObject cellPrefab, int cellInterval, Action<int, GameObject> OnCellIndexChanged,Transform parent=null)
    {
        SetScrollRect(scrollView);
        SetMaxDataCount(dataCount);
        SetCellPrefab(cellPrefab);
        SetCellIndexChangedEvent(OnCellIndexChanged);
        SetProperties(cellInterval);
        // The cell parent is set only when one is given.
        if (null!=parent)
            SetCellParent(parent);
    }

    protected override void SetContentSize( float size )
    {
        Vector2 contentSize = ContentRect.sizeDelta;
        contentSize.y = size;

        // The height is applied when it is positive or reaches m_baseContentSize; with a base of
        // 500, a size of 0 is skipped, so the content keeps its previous height.
        if( contentSize.y >= m_baseContentSize || size > 0.0f)
            ContentRect.sizeDelta = contentSize;
    }
    protected override void SetContentPos( float pos )
    {
        Vector3 localPos = ContentRect.localPosition;
        localPos.y = pos;

        ContentRect.localPosition = localPos;
    }
    protected override void SetCellPos( Transform cellTransform, float cellPos  )
    {
        // Only y is set; any x or z in the cell's local position becomes 0.
        cellTransform.localPosition = ( Vector3.up * cellPos );
    }

    protected override float GetContentSize()
    {
        return ContentRect.sizeDelta.y;
    }
    protected override float GetContentPos()
    {
        return ContentRect.localPosition.y;
    }
    protected override float GetViewSize()
    {
        return ScrollViewRect.sizeDelta.y;
    }
    protected override int GetDirectionValue()
    {
        return -1;
    }
    protected override Vector3 GetFirstPosition()
    {
        // m_cellObjects must hold at least one cell; a first cell at y = -50 with an interval of
        // 100 yields 50.
        Vector3 firstCellPos = m_cellObjects[0].transform.localPosition;
        firstCellPos.y += m_cellInterval;

        return firstCellPos;
    }
    protected override Vector3 GetLastPosition()
    {
        // A last cell at y = -450 with an interval of 100 yields -550.
        Vector3 lastCellPos = m_cellObjects[m_cellObjects.Count - 1].transform.localPosition;
        lastCellPos.y -= m_cellInterval;

        return lastCellPos;
    }
}
