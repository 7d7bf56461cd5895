using UnityEngine;

/// <summary>
/// Visual effects run through GTransitions.
/// </summary>
public static class GEffects
{
    /// <summary>
    /// Fades the alpha of the target's SpriteRenderer from one value to another over time
    /// seconds, after delay seconds.
    /// </summary>
    public static void Fade(GameObject target, float time, float from, float to, float delay, Callback onStart, Callback onComplete)
    {
        SpriteRenderer renderer = target.GetComponent<SpriteRenderer>();
        GTransitions.Add(delay, time, (float progress) =>
        {
            Color color = renderer.color;
            color.a = Mathf.Lerp(from, to, progress);
            renderer.color = color;
        }, onStart, onComplete);
    }
}
