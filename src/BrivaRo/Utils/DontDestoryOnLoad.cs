/*
 * Keeps this component's GameObject alive across scene loads, starting from Awake.
 */
using UnityEngine;

namespace BrivaRo.Utils
{
    public class DontDestoryOnLoad : MonoBehaviour
    {
        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }
    }
}
