/*
 * Exercises two scroll view helpers on a 300 × 400 view. The edge mask test checks where the two
 * mask images sit and how the scroll position turns each one on or off. The list tests check that
 * VerticalReuseScrollView makes only as many cells as fill the view, binds each cell to an item
 * index through its callback, and rebinds cells as the content moves.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScrollViewTests : Scene
{
    [Fact]
    public void EdgeMasksSitOnTheEdgesAndShowWhileContentIsHiddenPastThem()
    {
        GameObject view = new GameObject("ScrollView");
        view.SetActive(false);
        UIVerticalScrollViewMask mask = view.AddComponent<UIVerticalScrollViewMask>();
        view.GetComponent<RectTransform>().sizeDelta = new Vector2(300, 400);
        // The adjustments shift the top mask 5 to the right and 2 down, and the bottom mask 3 up.
        Set(mask, "m_adjustTopMaskPosition", new Vector2(5, -2));
        Set(mask, "m_adjustBottomMaskPosition", new Vector2(0, 3));
        view.SetActive(true);

        Image[] masks = view.transform.Cast<Transform>().Select((Transform t) => t.GetComponent<Image>()).ToArray();
        Assert.Equal(2, masks.Length);
        // Each mask is 24 high and sits half its height in from an edge: top y = 200 - 12 - 2 =
        // 186, bottom y = -200 + 12 + 3 = -185.
        Assert.Equal(new Vector2(5, 186), masks[0].rectTransform.anchoredPosition);
        Assert.Equal(new Vector2(0, -185), masks[1].rectTransform.anchoredPosition);
        Assert.All(masks, (Image m) => Assert.Equal(new Vector2(300, 24), m.rectTransform.sizeDelta));
        // The bottom mask is the top one flipped vertically.
        Assert.Equal(new Vector3(1, -1, 1), masks[1].rectTransform.localScale);

        ScrollRect scroll = view.GetComponent<ScrollRect>();
        bool[] shown() { return masks.Select((Image m) => m.enabled).ToArray(); }
        // At normalized 1 (the top) only the bottom mask shows, at 0.5 both show, and at 0 (the
        // bottom) only the top mask shows.
        Assert.Equal(new[] { false, true }, shown());
        scroll.onValueChanged.Invoke(new Vector2(0, 0.5f));
        Assert.Equal(new[] { true, true }, shown());
        scroll.onValueChanged.Invoke(new Vector2(0, 0));
        Assert.Equal(new[] { true, false }, shown());
        scroll.onValueChanged.Invoke(new Vector2(0, 1));
        Assert.Equal(new[] { false, true }, shown());

        // A disabled component ignores scroll changes, so the masks keep their last state.
        mask.enabled = false;
        scroll.onValueChanged.Invoke(new Vector2(0, 0));
        Assert.Equal(new[] { false, true }, shown());
    }

    /// <summary>
    /// The prefab gets a Text that each cell made from it is expected to carry.
    /// </summary>
    static ScrollRect MakeScrollRect(GameObject cellPrefab)
    {
        ScrollRect scroll = Make<ScrollRect>("List");
        scroll.GetComponent<RectTransform>().sizeDelta = new Vector2(300, 400);
        scroll.content = new GameObject("Content").AddComponent<RectTransform>();
        scroll.content.SetParent(scroll.transform);
        cellPrefab.AddComponent<Text>();
        return scroll;
    }

    /// <summary>
    /// Returns the cells' y positions, ordered by the item index each cell was last bound to.
    /// </summary>
    static float[] CellYs(IEnumerable<GameObject> cells, Dictionary<GameObject, int> indexOf)
    {
        return cells.OrderBy((GameObject c) => indexOf[c]).Select((GameObject c) => c.transform.localPosition.y).ToArray();
    }

    [Fact]
    public void TheListRecyclesTheCellsThatFillItsViewAsItScrolls()
    {
        GameObject cellPrefab = new GameObject("Cell");
        ScrollRect scroll = MakeScrollRect(cellPrefab);
        List<int> reported = new List<int>();
        Dictionary<GameObject, int> indexOf = new Dictionary<GameObject, int>();
        // With 100 items of height 100, five cells cover the 400-high view (four rows plus one
        // partly shown) and are bound to items 0 to 4; the content is 100 × 100 = 10000 high.
        new VerticalReuseScrollView(100, scroll, cellPrefab, 100, (int index, GameObject cell) => { reported.Add(index); indexOf[cell] = index; });

        GameObject[] cells = indexOf.Keys.ToArray();
        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, reported);
        Assert.Equal(10000, scroll.content.sizeDelta.y);
        Assert.All(cells, (GameObject c) => Assert.Same(scroll.content, c.transform.parent));
        Assert.Equal(new float[] { 0, -100, -200, -300, -400 }, CellYs(cells, indexOf));

        reported.Clear();
        // Moving the content up 250 brings items 2.5 to 6.5 into view, so the cells of items 0 and
        // 1 are rebound to items 5 and 6 and moved to y -500 and -600.
        scroll.content.localPosition = new Vector3(0, 250, 0);
        scroll.onValueChanged.Invoke(new Vector2(0, 0.97f));
        Assert.Equal(new[] { 5, 6 }, reported);
        Assert.Equal(new float[] { -200, -300, -400, -500, -600 }, CellYs(cells, indexOf));

        // Far past the end, the window stops at the last five items, 95 to 99.
        scroll.content.localPosition = new Vector3(0, 99999, 0);
        scroll.onValueChanged.Invoke(new Vector2(0, 0));
        Assert.Equal(new[] { 95, 96, 97, 98, 99 }, indexOf.Values.OrderBy((int i) => i));
        Assert.Equal(new float[] { -9500, -9600, -9700, -9800, -9900 }, CellYs(cells, indexOf));

        reported.Clear();
        // Back above the start, each index from 94 down to 0 is reported in turn, and the five
        // cells end on items 0 to 4.
        scroll.content.localPosition = new Vector3(0, -50, 0);
        scroll.onValueChanged.Invoke(new Vector2(0, 1));
        Assert.Equal(Enumerable.Range(0, 95).Reverse(), reported);
        Assert.Equal(new float[] { 0, -100, -200, -300, -400 }, CellYs(cells, indexOf));
    }

    [Fact]
    public void AShortListMakesACellAnItemUnderTheParentGiven()
    {
        GameObject cellPrefab = new GameObject("Cell");
        ScrollRect scroll = MakeScrollRect(cellPrefab);
        Transform parent = new GameObject("Cells").transform;
        List<int> reported = new List<int>();
        // Three items are fewer than the view holds, so only three cells are made, and they go
        // under the given parent instead of the content.
        new VerticalReuseScrollView(3, scroll, cellPrefab, 100, (int index, GameObject cell) => { reported.Add(index); Assert.NotNull(cell.GetComponent<Text>()); }, parent);

        Assert.Equal(new[] { 0, 1, 2 }, reported);
        Assert.Equal(new float[] { 0, -100, -200 }, parent.Cast<Transform>().Select((Transform t) => t.localPosition.y));
        // Scrolling binds nothing more once every item already has a cell.
        scroll.content.localPosition = new Vector3(0, 300, 0);
        scroll.onValueChanged.Invoke(new Vector2(0, 0));
        Assert.Equal(3, reported.Count);
    }
}
