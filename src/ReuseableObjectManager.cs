/*
 * Pools GameObjects by prefab name so spawned objects can be reused instead of recreated.
 * Instantiate hands back an inactive pooled instance, moved, rotated and reactivated, or creates a
 * new one and records it. An instance becomes reusable once it is deactivated. Flush destroys
 * pooled objects, Clear forgets them without destroying them, and Delete also drops the name's
 * entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class ReuseableObjectManager
{


	/// <summary>
	/// Keyed by prefab.name, so two different prefabs with the same name share one list.
	/// </summary>
	static Dictionary<string, List<GameObject>> _objectPool = new Dictionary<string, List<GameObject>>();


	public static GameObject Instantiate(GameObject prefab, Vector3 position, Quaternion rotation)
	{
		if( _objectPool.ContainsKey( prefab.name ) )
		{
			List<GameObject> list = _objectPool[prefab.name];
			for( int i = 0; i < list.Count; i++ )
			{
				// Entries destroyed elsewhere compare equal to null and are dropped; the i-- keeps
				// the loop from skipping the element that shifts into slot i.
				if( list[i] == null )
					list.RemoveAt( i-- );
				else if( !list[i].activeSelf )
				{
					list[i].transform.position = position;
					list[i].transform.rotation = rotation;
					list[i].gameObject.SetActive( true );
					return list[i];
				}
			}
			var newOne = UnityEngine.Object.Instantiate( prefab, position, rotation ) as GameObject;
			list.Add( newOne );
			return newOne;
		}
		else
		{
			List<GameObject> list = new List<GameObject>();
			var instance = UnityEngine.Object.Instantiate( prefab, position, rotation ) as GameObject;
			list.Add( instance );
			_objectPool.Add( prefab.name, list );
			return instance;
		}
	}

	/// <summary>
	/// With remainingObjectsNumber 0 every pooled object is destroyed; any other value destroys
	/// only the inactive ones. The loop runs backwards so RemoveAt doesn't shift unvisited items.
	/// </summary>
	public static bool Flush(string prefabName, uint remainingObjectsNumber = 0)
	{
		if( !_objectPool.ContainsKey( prefabName ) )
			return false;
		
		List<GameObject> list = _objectPool[prefabName];
		for( int i = list.Count - 1; i >= 0; i-- )
		{
			if( remainingObjectsNumber == 0 || !list[i].activeSelf )
			{
				UnityEngine.Object.Destroy( list[i] );
				list.RemoveAt( i );
			}
		}
		return true;
	}
	
	
	public static bool Clear(string prefabName)
	{
		if( !_objectPool.ContainsKey( prefabName ) )
			return false;
		
		// The instances are only forgotten, not destroyed: they stay in the scene but are never
		// handed out again.
		_objectPool[prefabName].Clear();
		return true;
	}
	
	
	public static bool Delete(string prefabName)
	{
		if( !Clear( prefabName ) )
			return false;
		
		_objectPool.Remove( prefabName );
		return true;
	}
}
