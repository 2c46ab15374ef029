using UnityEngine;
using UnityEngine.UI;

public class PlayPanel : MonoBehaviour
{
    public GameObject CellPrefab;

    public CellCount CellCount { get; private set; }
    public Vector2 PanelSize { get; private set; }
    public Vector2 CellSize { get; private set; }
    public Vector2 Offset { get; private set; }

    public Vector2Int OuterMargin = new Vector2Int(10, 10);
    public Vector2Int InnerMargin = new Vector2Int(10, 10);

    private RectTransform m_transfom;

    // ------------------------------------------------------
    // # Life Cycle #
    // ------------------------------------------------------
    // Create & Initialize
    private void Awake()
    {
        ClearAll();
        CellCount = CellCount.zero;
        PanelSize = Vector2.zero;
        CellSize = Vector2.zero;
        Offset = Vector2.zero;
        m_transfom = transform as RectTransform;
    }

    private void ClearAll()
    {
        GameObjectUtil.RemoveChildren(this);
    }

    public void Calculate()
    {
        // The cell count must be set before the sizes, because InitCellSize divides by it.
        CellCount = GVar.Game.GetGameCellSize();
        InitPanelSize();
        InitCellSize();
    }

    private void InitPanelSize()
    {
        // 가로 크기는 부모의 가로크기와 동일하고,
        // 높이는 셀의 크기들이 부모 높이를 넘어서지 않도록 설정
        RectTransform parent = m_transfom.parent.transform as RectTransform;
        float width = parent.rect.width;
        float height = m_transfom.rect.height;

        PanelSize = new Vector2(width, height);
    }

    private void InitCellSize()
    {
        // 셀들 사이의 마진 크기를 구한다
        var innerMarginCount = new Vector2Int(CellCount.col - 1, CellCount.row - 1);
        var innerMargin = innerMarginCount * InnerMargin;

        // 패널의 바깥쪽 마진 크기를 구한다
        var outerMargin = OuterMargin * 2;

        // 패널에서 마진을 제외한 실제 셀 패널의 크기를 구한다
        var cellPanel = PanelSize - innerMargin - outerMargin;

        // 셀 프리팹의 크기를 구한다
        var cellPrefabSize = GetCellPrefabSize();

        // 셀의 전체 크기를 셀 수로 나눈다
        CellSize = cellPanel / (Vector2)CellCount;

        // 셀 프리팹 크기와 셀 실제 크기의 비율을 구한다
        float rw = CellSize.x / cellPrefabSize.x;
        float rh = CellSize.y / cellPrefabSize.y;

        // 가로/세로 비율 중 작은 비율를 적용한다
        float ratio = Mathf.Min(rw, rh);

        CellSize = cellPrefabSize * ratio;

        // 셀들의 실제 할당된 크기와 셀들 사이의 마진을 더한 크기
        Vector2 calcSize = CellSize * (Vector2)CellCount + innerMargin;

        // 패널 영역에서 셀영역을 제외한 나머지의 절반을 오프셋으로 한다
        float slice = 0.5f;
        // The leftover space on each axis is split evenly, which centres the grid. OuterMargin is
        // not added into calcSize.
        Offset = (PanelSize - calcSize) * slice;
    }

    private Vector2 GetCellPrefabSize()
    {
        // 셀 프리팹 크기
        var cellPrefabRT = CellPrefab.transform as RectTransform;
        // sizeDelta equals the prefab's size only when its anchors are not stretched.
        return cellPrefabRT.sizeDelta;
    }

    public void ChangeBackground(Sprite sprite)
    {
        Image uiImage = gameObject.GetComponent<Image>();
        uiImage.sprite = sprite;
    }
}
