using UnityEngine;

/// <summary>
/// Keeps one static instance per concrete T. A subclass that overrides Awake must call base.Awake
/// first so that Instance is set before it is used.
/// </summary>
public abstract class SingletonMonoBehaviour<T>
    : MonoBehaviour where T : SingletonMonoBehaviour<T>
{
    protected GameObject        m_GameObject = null;
    protected Transform         m_Transform = null;

    protected static T m_Instance = default(T);
    public static T Instance
    {
        get
        {
            return m_Instance;
        }
    }
    public static T EditorInstance
    {
        get
        {
            if (Application.isPlaying)
            {
                return m_Instance;
            }
            else
            {
                // Outside play mode the static field can be unset, so the scene is searched on
                // each access instead.
                return FindObjectOfType<T>();
            }
        }
    }

    // Awake is always called just one time
    // when in inheritence scenario we have to call the base class awake first
    public virtual void Awake()
    {
        // Check against any duplicate instances of tru singleton class. This wasn't intended behavior so it logs an error.
        if ((null != m_Instance) && ((this as T) != m_Instance))
        {
            // Only the first instance to wake keeps the static. Any later one destroys its whole
            // GameObject, along with the other components on it.
            Debug.LogError(string.Format("[Singleton] Did not expect duplicate instances of {0}. Destroying duplicate.", GetType().Name));
            Destroy(gameObject);
        }
        else
        {
            m_Instance = this as T;

            // Compute Variables
            m_Transform = transform;
            m_GameObject = gameObject;

            GUI.enabled = false;
        }
    }

    /// <summary>
    /// Runs Awake on demand while no instance is stored, such as in edit mode.
    /// </summary>
    public void ExecuteInEditModeFix()
    {
        if(m_Instance == null)
        {
            Awake();
        }
    }
}
