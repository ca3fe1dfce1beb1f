using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A UI image that holds its own RectTransform and Image.
/// </summary>
public class UIImageObject : MonoBehaviour
{
    public RectTransform ownRectTransform;
    public Image ownImage;

    void Awake()
    {
        ownRectTransform = GetComponent<RectTransform>();
        ownImage = GetComponent<Image>();
    }
}
