using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal struct InvokeObject 
	{
		public string method;
		public IEnumerator enumerator;
		public MonoBehaviour behaviour;
		public InvokeObject(string method, IEnumerator enumerator, MonoBehaviour behaviour)
		{
			this.method = method;
			this.enumerator = enumerator;
			this.behaviour = behaviour;
		}
	};

	/// <summary>
	/// Time- and frame-delayed calls by method name, run as coroutines on the given behaviour.
	/// Pending calls are kept in a static table so they can be checked or cancelled by name.
	/// </summary>
	public static class ExtensionMethods
	{
		/// <summary>
		/// Shared by every behaviour. An entry leaves the table when its call fires or is
		/// cancelled. A call whose behaviour is destroyed or deactivated stops with it and no
		/// longer counts as pending.
		/// </summary>
		private static Dictionary<int, InvokeObject> _invokeHandles = new Dictionary<int, InvokeObject>();
		private static int _handleIdx = 0;

		/// <summary>
		/// Invokes the method after the specified delay.
		/// </summary>
		/// <param name="method">Method.</param>
		/// <param name="delay">Delay.</param>
		public static void InvokeFF( this MonoBehaviour behaviour, string method, float delay, params object[] options )
		{
			if(behaviour != null)
			{
				// Handles only increase, so each pending call gets a distinct key.
				int handle = _handleIdx++;
				var enumerator = behaviour._invokeTime(method, delay, handle, options);
				// Registered before StartCoroutine because a zero delay fires the call and removes
				// the handle inside StartCoroutine. Adding afterwards would leave an entry that
				// never gets removed.
				_invokeHandles.Add( handle, new InvokeObject(method, enumerator, behaviour) );
				behaviour.StartCoroutine( enumerator );
			}
			else
				Debug.LogError(string.Format("Could not invoke {0} because behaviour is null", method));
		}

		/// <summary>
		/// Invokes the method after the specified number of frames.
		/// </summary>
		/// <param name="method">Method.</param>
		/// <param name="delay">Delay in frames.</param>
		public static void InvokeFrameFF( this MonoBehaviour behaviour, string method, int delay, params object[] options )
		{
			if(behaviour != null)
			{
				int handle = _handleIdx++;
				var enumerator = behaviour._invokeFrame(method, delay, handle, options);
				_invokeHandles.Add( handle, new InvokeObject(method, enumerator, behaviour) );
				behaviour.StartCoroutine( enumerator );
			}
			else
				Debug.LogError(string.Format("Could not invoke {0} because behaviour is null", method));
		}

		/// <summary>
		/// Cancels a pending invoke
		/// </summary>
		/// <param name="methodName">Method name.</param>
		public static void CancelInvokeFF( this MonoBehaviour behaviour, string methodName )
		{
			if(behaviour == null)
			{
				Debug.LogError(string.Format("Could not cancel invoke {0} because behaviour is null", methodName));
				return;
			}

			// Matches by method name only, whichever behaviour started the call, and stops it on
			// that behaviour. Keys are collected first because removing entries while iterating
			// the dictionary throws.
			List<int> handleKeys = new List<int>();
			
			foreach(var key in _invokeHandles)
			{
				if(key.Value.method == methodName)
				{
					handleKeys.Add(key.Key);
				}
			}
			
			for(int i=0;i<handleKeys.Count;i++)
			{
				MonoBehaviour owner = _invokeHandles[handleKeys[i]].behaviour;
				if(owner != null)
					owner.StopCoroutine( _invokeHandles[handleKeys[i]].enumerator );
				_invokeHandles.Remove(handleKeys[i]);
			}
		}

		public static bool CheckInvokeFF( this MonoBehaviour behaviour, string methodName )
		{
			// True while any live, active behaviour has a pending call with this name.
			foreach(var key in _invokeHandles)
			{
				if(key.Value.method == methodName && key.Value.behaviour != null && key.Value.behaviour.gameObject.activeInHierarchy)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Invokes the method.. its simple
		/// </summary>
		/// <param name="instance">Behaviour.</param>
		/// <param name="method">Method.</param>
		private static void _invoke( MonoBehaviour instance, string method, object[] options )
		{
			if( instance == null ) 
			{ 
				Debug.LogError(string.Format("Could not _invoke {0} because behaviour is null",method)); 
				return;	
			}
			System.Type type = instance.GetType();
			// Searches only the behaviour's own type, public or not. options must fit the method's
			// parameters.
			MethodInfo minfo = type.GetMethod( method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance );

            if( minfo != null )
            {
                minfo.Invoke( instance, options);
            }
            else
            {
                var message = string.Format(
                    "Invoke could not find method:{0} in type:{1} for instance:{2} ",
                    method,
                    type.ToString(),
                    instance.name
                );
                Debug.LogError( message, instance );
            }
		}

		private static IEnumerator _invokeTime(this MonoBehaviour behaviour, string method, float delay, int handle, object[] options) 
		{
			// A delay of zero or less skips the wait, so the call runs on the coroutine's first
			// step.
			if(delay > 0)
			{
				yield return new WaitForSeconds(delay);
			}

			if( behaviour != null )
			{
				_invoke(behaviour, method, options);
			}

			_invokeHandles.Remove(handle);
			yield return null;
		}

		private static IEnumerator _invokeFrame(this MonoBehaviour behaviour, string method, int delay, int handle, object[] options) 
		{
			// Each yield waits one frame, so a delay of 2 calls after two frames and 0 calls at
			// once.
			for (int i=0; i<delay; ++i)
			{
				yield return 0;
			}
			
			if( behaviour != null )
			{
				_invoke(behaviour, method, options);
			}
			
			_invokeHandles.Remove(handle);
			yield return null;
		}

	}
}
