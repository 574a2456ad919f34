/*
 * Resolves components by type from GameObjects listed in the inspector, through the singleton
 * instance. Awake fills a type-to-object map from the serialized entries. GetService looks up the
 * requested type and returns that GameObject's matching component, logging and returning default
 * when this fails. Outside play mode, GetService and Update run Awake again if no instance is set.
 */
namespace BrivaRo.DesignPatterns.ServiceLocators
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;

	[ExecuteInEditMode]
	public class ServiceLocator : SingletonMonoBehaviour<ServiceLocator>
	{
		[SerializeField] private ServiceObject[] _services = null;
		
		private IDictionary<Type, object> _serviceDict = null;

		public override void Awake()
		{
			base.Awake();

			_serviceDict = new Dictionary<Type, object>();

			foreach (var service in _services)
			{
				Debug.Log(String.Format("Adding type {0} of {1}", Type.GetType(service.type), service.service));
				_serviceDict.Add(Type.GetType(service.type), service.service);
				
				// go one step higher in the chain for inheritence
				Type serviceType = Type.GetType(service.type);
				// Walks up the base types and stops at MonoBehaviour or at the first base type
				// already registered, so the earliest entry keeps a shared base type.
				while(serviceType.BaseType != null && serviceType.BaseType != typeof(MonoBehaviour))
				{
					if(_serviceDict.ContainsKey(serviceType.BaseType) == false)
					{
						_serviceDict.Add(serviceType.BaseType, service.service);
					}
					else
					{
						break;
					}
					serviceType = serviceType.BaseType;
				}
			}
		}

		public void Add(Type t, object service)
		{
			_serviceDict.Add(t, service);
		}

		public T GetService<T>()
		{
			if(Application.isPlaying == false)
				ExecuteInEditModeFix();
			
			try
			{
				// Stored values are cast to GameObject, so an object of another type added through
				// Add lands in the general catch.
				return ((GameObject)_serviceDict[typeof(T)]).GetComponent<T>();
			}
			catch(System.Collections.Generic.KeyNotFoundException)
			{
				Debug.LogError(String.Format("The requested service {0} is not registered", typeof(T).ToString()));
			}
			catch (Exception ex)
			{
				Debug.LogError(String.Format("The component {0} does not exist on the GameObject. Exception: {1}", typeof(T).ToString(), ex));
			}
			return default(T);
		}

		private void Update()
		{
			if(Application.isPlaying == false)
				ExecuteInEditModeFix();
		}

		[Serializable]
		private class ServiceObject
		{
			public string type;
			public string prettyType;
			public GameObject service;
		}
	}
}
