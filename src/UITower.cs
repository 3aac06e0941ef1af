/// <summary>
/// A screen that records the index last passed to Selected.
/// </summary>
public class UITower : UIBase
{
    public int SelectedIndex { get; private set; }

    public void Selected(int index)
    {
        SelectedIndex = index;
    }
}
