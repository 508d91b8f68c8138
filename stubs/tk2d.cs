// Stands in for the 2D Toolkit renderer: components that hold what the scripts set.
using UnityEngine;

public class tk2dTextMesh : Component
{
    public string text;
}

public class tk2dClippedSprite : Component
{
    public Rect ClipRect;
}
