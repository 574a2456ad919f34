using UnityEngine;

namespace BrivaRo.Utils
{
    public class WaitForUnscaledSeconds : CustomYieldInstruction
    {
        float m_WaitTime;
        float m_StartTime;

        // The docs recommend either implementing the keepWaiting or
        // the Reset method when inheriting from CustomYieldInstruction,
        // but not both.  Here we're choosing keepWaiting.
        public override bool keepWaiting
        {
            get
            {
                // realtimeSinceStartup ignores Time.timeScale, so the wait still ends while the
                // game is paused at timeScale 0.
                return Time.realtimeSinceStartup - m_StartTime < m_WaitTime;
            }
        }

        public WaitForUnscaledSeconds(float lSeconds)
        {
            m_StartTime = Time.realtimeSinceStartup;
            m_WaitTime = lSeconds;
        }
    }
}
