/*
 * Toggles a minimap panel between two layouts on each click. Start saves the anchors set in the
 * scene as the small layout. Each click flips smallMiniMap, and changeMiniMap copies the matching
 * anchor pair onto the RectTransform.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Controller_UI_MiniMap : MonoBehaviour, IPointerClickHandler
{

    private bool smallMiniMap = true;
    /// <summary>
    /// Min and max are equal, so the big layout pins the panel to the single anchor point (0.25,
    /// 0.75) instead of stretching it.
    /// </summary>
    private Vector2 MM_Big_AnchorMin = new Vector2(0.25f, 0.75f);
    private Vector2 MM_Big_AnchorMax = new Vector2(0.25f, 0.75f);

    private Vector2 MM_Small_AnchorMin;
    private Vector2 MM_Small_AnchorMax;
    private RectTransform RT;

    public void OnPointerClick(PointerEventData eventData)
    {
        smallMiniMap = !smallMiniMap;
        changeMiniMap();
    }

    void Start()
    {
        RT = this.GetComponent<RectTransform>();
        MM_Small_AnchorMin = RT.anchorMin;
        MM_Small_AnchorMax = RT.anchorMax;
    }

    void changeMiniMap()
    {
        if (smallMiniMap)
        {
            RT.anchorMin = MM_Small_AnchorMin;
            RT.anchorMax = MM_Small_AnchorMax;

        }
        else
        {
            RT.anchorMin = MM_Big_AnchorMin;
            RT.anchorMax = MM_Big_AnchorMax;

        }
    }
}
