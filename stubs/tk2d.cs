// Stand-in for 2D Toolkit (tk2d), the sprite renderer: nothing is drawn; each sprite keeps what the scripts set and read.
using System;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
    public Color color = Color.white;
    public Vector3 scale = Vector3.one;
    public bool FlipX;
    public int SortingOrder;
    public int spriteId;
    public string spriteName = string.Empty;

    public void SetSprite(string name)
    {
        spriteName = name;
    }

    public void MakePixelPerfect()
    {
        scale = Vector3.one;
    }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = string.Empty;
}

public class tk2dUIItem : MonoBehaviour
{
    public event Action OnClick;

    /// <summary>The host's click on the item.</summary>
    public void SimulateClick()
    {
        if (OnClick != null)
        {
            OnClick();
        }
    }
}
