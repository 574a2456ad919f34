/*
 * Computes the screen's long-side to short-side ratio once in Awake and maps it to a 0–1 factor,
 * AspectDelta, that other code reads through the singleton instance.
 */
using UnityEngine;

public class AspectControl : SingletonMonoBehaviour<AspectControl>
{
    [SerializeField] private float m_AspectDelta = 0.0f;
    [SerializeField] private float m_ScreenAspect = 0.0f;

    private const float m_4_3  = 4.0f / 3.0f;// 1.3333334f;
    private const float m_16_9 = 16.0f / 9.0f;// 1.7777778f;

    public float AspectDelta {
        get {
            return m_AspectDelta;
        }
    }

    public override void Awake()
    {
        base.Awake();

        if (Screen.height > Screen.width)
        {
            m_ScreenAspect = (float)Screen.height / Screen.width;
        }
        else
        {
            m_ScreenAspect = (float)Screen.width / Screen.height;
        }

        // A 4:3 screen gives 0, and 16:9 gives 2.25 × (16/9 − 4/3) = 2.25 × 0.444 = 1; anything
        // wider clamps to 1.
        m_AspectDelta = Mathf.Clamp01(2.25f * (m_ScreenAspect - m_4_3));
    }
}
