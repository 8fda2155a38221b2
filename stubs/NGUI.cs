// Stand-in for NGUI's UILabel, UICamera, RealTime and TweenPosition.
using System.Text.RegularExpressions;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    /// <summary>Width of one printed character, in world units.</summary>
    public const float CharWidth = 10f;
    public string text = "";

    /// <summary>
    /// The printed text, tags taken out, lies on one line from the label's position; returns the
    /// address of the [url=...] span under the point, else null.
    /// </summary>
    public string GetUrlAtPosition(Vector3 worldPosition)
    {
        int index = Mathf.FloorToInt((worldPosition.x - transform.position.x) / CharWidth);
        int printed = 0;
        string url = null;
        foreach (string piece in Regex.Split(text, @"(\[[^\]]*\])"))
        {
            if (piece.StartsWith("[url="))
                url = piece.Substring(5, piece.Length - 6);
            else if (piece == "[/url]")
                url = null;
            else if (!(piece.StartsWith("[") && piece.EndsWith("]")))
            {
                if (index >= printed && index < printed + piece.Length)
                    return url;
                printed += piece.Length;
            }
        }
        return null;
    }
}

public class UICamera : MonoBehaviour
{
    public static Vector3 lastWorldPosition;
    public static Vector2 lastEventPosition;
}

public static class RealTime
{
    public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}

/// <summary>Moves its object's localPosition between from and to on unscaled time.</summary>
public class TweenPosition : MonoBehaviour
{
    public Vector3 from;
    public Vector3 to;
    public float duration = 1f;
    float factor;
    int direction;

    public void PlayForward() { direction = 1; }
    public void PlayReverse() { direction = -1; }

    void Update()
    {
        if (direction == 0)
            return;
        factor = Mathf.Clamp(factor + direction * RealTime.deltaTime / duration, 0f, 1f);
        transform.localPosition = from + (to - from) * factor;
        if (factor == 0f || factor == 1f)
            direction = 0;
    }
}
