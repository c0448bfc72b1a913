// A plain stand-in for the two NGUI widgets that the scripts use, not NGUI: they only hold what they show.
using UnityEngine;

/// <summary>
/// A sprite widget.
/// </summary>
public class UI2DSprite : MonoBehaviour
{
    public Sprite sprite2D;
}

/// <summary>
/// A text widget.
/// </summary>
public class UILabel : MonoBehaviour
{
    public string text;
}
