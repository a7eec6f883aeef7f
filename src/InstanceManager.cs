/*
 * Pools GameObjects per prefab through a lazily created singleton. GetInstance finds the group
 * whose prefab matches and reuses its most recently returned instance, or instantiates a new one,
 * then activates it and its renderers. PutInstance deactivates an instance and hides its renderers
 * before storing it. Each InstanceData carries its group's id, which equals that group's index in
 * the manager's list.
 */
using UnityEngine;
using System;
using System.Collections;
 
public class InstanceData {
	public InstanceData(GameObject iGO, int iID) {go = iGO; id = iID;}
	public GameObject go;
	public int id;
}
 
public class InstanceGroup {
	string name;
	int id;
	GameObject prefab;
	ArrayList availableInstances;
	public InstanceGroup(GameObject iPrefab, int iID)
	{
	    prefab = iPrefab;
		id = iID;
		name = iPrefab.name;
		availableInstances = new ArrayList();
		Debug.Log("Creating instance group: '" + name + "'");
	}
	
	public void PutInstance(InstanceData iData) { 
        iData.go.SetActive(false);
        
		foreach(var renderer in iData.go.GetComponentsInChildren<Renderer>()) {
            renderer.enabled = false;
        }
		
		availableInstances.Add(iData);
	}
	public InstanceData GetInstance() {
		InstanceData data = null;
		if (availableInstances.Count > 0) {
			// Last in, first out; removing from the end avoids shifting the list.
			data = availableInstances[availableInstances.Count - 1] as InstanceData;
			availableInstances.RemoveAt(availableInstances.Count - 1);
		}
		else
		{
			data = new InstanceData(GameObject.Instantiate(prefab) as GameObject, id);
		}
		
		data.go.SetActive(true);
        foreach(var renderer in data.go.GetComponentsInChildren<Renderer>()) {
            renderer.enabled = true;
        }
		
		return data;
	}
	
	public string GetName() {return name;}
	public int GetAvailableInstances() {return availableInstances.Count;}
	public GameObject GetPrefab() {return prefab;}
}
	
public class InstanceManager {
	
	ArrayList groups;
	static InstanceManager manager;
	public InstanceManager() { 
		groups = new ArrayList();
	}
	
	public static InstanceManager Instance() {
		if (manager == null) manager = new InstanceManager();
		return manager;
	}
	
	public InstanceData GetInstance(GameObject iPrefab) {
		foreach(InstanceGroup group in groups) {
			if (iPrefab == group.GetPrefab()) {
				return group.GetInstance();
			}
		}
		
		// The id is the current count, the index the group is about to take; groups are never
		// removed, so it stays valid for PutInstance.
		groups.Add(new InstanceGroup(iPrefab, groups.Count));
		return (groups[groups.Count - 1] as InstanceGroup).GetInstance();
	}
	
	public void PutInstance(InstanceData iData) {
		(groups[iData.id] as InstanceGroup).PutInstance(iData);
	}
	
	public void OnGUI() {
		for (int i = 0; i < groups.Count; ++i){
			// Each group's line is drawn 25 pixels below the previous one.
			GUI.Label(new Rect(0,25*i, Screen.width, Screen.height), "Group " + (groups[i] as InstanceGroup).GetName() + " Available:" + (groups[i] as InstanceGroup).GetAvailableInstances());
		}
	}
}
