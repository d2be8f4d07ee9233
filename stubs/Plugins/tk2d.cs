// Stand-in for 2D Toolkit (tk2d): the sprite, text mesh and UI components the scripts call.
// Nothing is drawn; each component keeps the state the scripts set and read.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    private Color spriteColor = new Color(1f, 1f, 1f, 1f);

    public Color color
    {
        get { return spriteColor; }
        set { spriteColor = value; }
    }

    /// <summary>
    /// Makes a new scene object showing the region of the texture, anchored at the given pixel.
    /// The stand-in draws nothing, so the object only carries the tk2dSprite.
    /// </summary>
    public static GameObject CreateFromTexture(Texture2D texture, tk2dSpriteCollectionSize size, Rect region, Vector2 anchor)
    {
        GameObject spriteObject = new GameObject("Sprite");
        spriteObject.AddComponent<tk2dSprite>();
        return spriteObject;
    }
}

public class tk2dSpriteCollectionSize
{
    public float pixelsPerMeter;
    public float orthoSize;

    /// <summary>
    /// A size given by an orthographic size and the screen height in pixels it is laid out for:
    /// that height covers twice the ortho size in world units.
    /// </summary>
    public static tk2dSpriteCollectionSize Explicit(float orthographicSize, float targetHeight)
    {
        tk2dSpriteCollectionSize size = new tk2dSpriteCollectionSize();
        size.orthoSize = orthographicSize;
        size.pixelsPerMeter = orthographicSize != 0f ? targetHeight / (2f * orthographicSize) : 1f;
        return size;
    }
}

public class tk2dTextMesh : MonoBehaviour
{
    private string meshText = "";

    public string text
    {
        get { return meshText; }
        set { meshText = value; }
    }

    /// <summary>Rebuilds the mesh from the text; nothing to build without a renderer.</summary>
    public void Commit()
    {
    }
}

public class tk2dUITextInput : MonoBehaviour
{
    private string inputText = "";

    public string text
    {
        get { return inputText; }
        set { inputText = value ?? ""; }
    }

    /// <summary>The whole typed text (a password field shows it masked, but this is the real text).</summary>
    public string completeString
    {
        get { return inputText; }
    }
}

public class tk2dUIScrollableArea : MonoBehaviour
{
    private bool swipeScrolling = true;
    private float scrollValue;
    private float contentLength;

    /// <summary>The object the scrolled content sits under.</summary>
    public GameObject contentContainer;

    /// <summary>The length of the content along the scroll axis.</summary>
    public float ContentLength
    {
        get { return contentLength; }
        set { contentLength = value; }
    }

    public bool allowSwipeScrolling
    {
        get { return swipeScrolling; }
        set { swipeScrolling = value; }
    }

    /// <summary>The scroll position, 0 (top) to 1 (bottom).</summary>
    private float Value
    {
        get { return scrollValue; }
        set { scrollValue = Mathf.Clamp01(value); }
    }

    public void SetScrollPercentWithoutEvent(float percent)
    {
        Value = percent;
    }
}

public class tk2dUILayout : MonoBehaviour
{
    /// <summary>The layout's box, its corners relative to the object.</summary>
    public Vector3 bMin = new Vector3(0, -1, 0);
    public Vector3 bMax = new Vector3(1, 0, 0);

    public Vector3 GetMinBounds()
    {
        return bMin;
    }

    public Vector3 GetMaxBounds()
    {
        return bMax;
    }
}

public class tk2dUIItem : MonoBehaviour
{
}

public class tk2dUIToggleButton : MonoBehaviour
{
    private bool isOn;

    public bool IsOn
    {
        get { return isOn; }
        set { isOn = value; }
    }
}

public class tk2dUIProgressBar : MonoBehaviour
{
    private float barValue;

    public float Value
    {
        get { return barValue; }
        set { barValue = value; }
    }
}

public static class tk2dUITime
{
    public static float deltaTime
    {
        get { return Time.deltaTime; }
    }
}

public class tk2dCamera : MonoBehaviour
{
}
