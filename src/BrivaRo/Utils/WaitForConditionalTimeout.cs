/*
 * A coroutine wait that resumes once a callback returns true or a timeout elapses, whichever comes
 * first. Unity polls keepWaiting each frame. The start time is fixed in the constructor, so the
 * timeout counts from creation, not from the yield.
 */
using UnityEngine;

namespace BrivaRo.Utils
{
    public delegate bool TimeoutCondition();

    public class WaitForConditionalTimeout : CustomYieldInstruction
    {
        TimeoutCondition m_Condition;
        float m_WaitTime;
        float m_StartTime;
        bool m_IgnoreTimeScale;

        // The docs recommend either implementing the keepWaiting or
        // the Reset method when inheriting from CustomYieldInstruction,
        // but not both.  Here we're choosing keepWaiting.
        public override bool keepWaiting
        {
            get
            {
                float lCurrentTime = m_IgnoreTimeScale ? Time.unscaledTime : Time.time;
                // With scaled time and timeScale at 0, Time.time stops, so only the condition can
                // end the wait. For example, a 2-second timeout started at 10 expires at 12, since
                // 2 >= 2.
                bool lExpired = lCurrentTime - m_StartTime >= m_WaitTime;
                bool lConditionPassed = m_Condition.Invoke();
                return !lExpired && !lConditionPassed;
            }
        }

        public WaitForConditionalTimeout(float lTimeout, bool lIgnoreTimeScale, TimeoutCondition lConditionCallback)
        {
            m_StartTime = lIgnoreTimeScale ? Time.unscaledTime : Time.time;
            m_WaitTime = lTimeout;
            m_Condition = lConditionCallback;
            m_IgnoreTimeScale = lIgnoreTimeScale;
        }
    }
}
