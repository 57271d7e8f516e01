using UnityEngine;

/// <summary>
/// Where the tutorial guide frame sits: centre position, size (rect.x, rect.y), whether clicks
/// outside it are blocked and which way its arrow points.
/// </summary>
public class GuideFocusData {
    public Vector2 position;
    public Vector3 rect;
    public bool islock;
    public bool arrowDir;
}
