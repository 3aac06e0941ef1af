using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PelbeLor.Library;

/// <summary>
/// A scroll list for any number of items that makes only the cells filling its view and one more:
/// as the content scrolls, the cells leaving one end move to the other and take the next items. The
/// subclass gives the axis: the cell of item i sits at GetDirectionValue() * i * m_cellInterval.
/// </summary>
public abstract class AbstractReuseScrollViewHelper
{
    protected float m_baseContentSize;
    protected float m_cellInterval;
    protected List<GameObject> m_cellObjects = new List<GameObject>();

    private int m_maxDataCount;
    private GameObject m_cellPrefab;
    private Action<int, GameObject> m_onCellIndexChanged;
    private int m_firstIndex;

    protected RectTransform ContentRect { get; private set; }
    protected RectTransform ScrollViewRect { get; private set; }

    public void SetScrollRect(ScrollRect scrollRect)
    {
        ContentRect = scrollRect.content;
        ScrollViewRect = scrollRect.GetComponent<RectTransform>();
        m_baseContentSize = GetContentSize();
        scrollRect.onValueChanged.AddListener(onScrolled);
    }

    public void SetMaxDataCount(int maxDataCount)
    {
        m_maxDataCount = maxDataCount;
    }

    public void SetCellPrefab(GameObject cellPrefab)
    {
        m_cellPrefab = cellPrefab;
    }

    public void SetCellIndexChangedEvent(Action<int, GameObject> onCellIndexChanged)
    {
        m_onCellIndexChanged = onCellIndexChanged;
    }

    /// <summary>Sizes the content for every item, scrolls to the first and makes the cells.</summary>
    public void SetProperties(int cellInterval)
    {
        m_cellInterval = cellInterval;
        SetContentSize(m_maxDataCount * m_cellInterval);
        SetContentPos(0.0f);

        int cellCount = Math.Min(m_maxDataCount, (int)Math.Ceiling(GetViewSize() / m_cellInterval) + 1);
        for (int i = 0; i < cellCount; ++i)
        {
            GameObject cell = InstantiationHelper.Instantiate<Transform>(m_cellPrefab, ContentRect, false).gameObject;
            m_cellObjects.Add(cell);
            placeCell(cell, i);
            m_onCellIndexChanged(i, cell);
        }
    }

    public void SetCellParent(Transform parent)
    {
        for (int i = 0; i < m_cellObjects.Count; ++i)
        {
            m_cellObjects[i].transform.SetParent(parent);
            placeCell(m_cellObjects[i], m_firstIndex + i);
        }
    }

    protected abstract void SetContentSize(float size);
    protected abstract void SetContentPos(float pos);
    protected abstract void SetCellPos(Transform cellTransform, float cellPos);
    protected abstract float GetContentSize();
    protected abstract float GetContentPos();
    protected abstract float GetViewSize();
    protected abstract int GetDirectionValue();
    protected abstract Vector3 GetFirstPosition();
    protected abstract Vector3 GetLastPosition();

    private void placeCell(GameObject cell, int index)
    {
        SetCellPos(cell.transform, GetDirectionValue() * index * m_cellInterval);
    }

    /// <summary>Moves cells from the end the content has left to the other, one item on each.</summary>
    private void onScrolled(Vector2 normalizedPosition)
    {
        float scrolled = -GetDirectionValue() * GetContentPos();
        int firstIndex = Math.Max(0, Math.Min((int)Math.Floor(scrolled / m_cellInterval), m_maxDataCount - m_cellObjects.Count));

        while (m_firstIndex < firstIndex)
        {
            GameObject cell = m_cellObjects[0];
            cell.transform.localPosition = GetLastPosition();
            m_cellObjects.RemoveAt(0);
            m_cellObjects.Add(cell);
            ++m_firstIndex;
            m_onCellIndexChanged(m_firstIndex + m_cellObjects.Count - 1, cell);
        }

        while (m_firstIndex > firstIndex)
        {
            GameObject cell = m_cellObjects[m_cellObjects.Count - 1];
            cell.transform.localPosition = GetFirstPosition();
            m_cellObjects.RemoveAt(m_cellObjects.Count - 1);
            m_cellObjects.Insert(0, cell);
            --m_firstIndex;
            m_onCellIndexChanged(m_firstIndex, cell);
        }
    }
}
