/*
 * Spawns weighted random ball prefabs at timed intervals, favouring spawn points far from existing
 * balls and avoidable objects. Update accumulates time. Once the spawn time has passed and fewer
 * than maxBalls root-level balls exist, it picks a spawn point weighted by distance, then a ball
 * type by normalized chance, and schedules the next spawn. The gap moves from
 * initialBallAppearTime to finalBallAppearTime over initialToFinalTime seconds, or is random
 * between them. Balls are found by their prefab's tag.
 */
using UnityEngine;
using System;
 
public class BallSpawner : MonoBehaviour 
{
	//Private Data
	float currentInitialToFinalTime;
	/// <summary>
	/// Time at which the next ball may spawn, on the same clock as time; zero after Reset, so a
	/// ball spawns on the first frame.
	/// </summary>
	float nextSpawnTime;
	float time;
	
	//Internal data structures
	[Serializable]
	public class BallInfo
	{
		public string name;
		public GameObject prefab;
		public float chance;
		/// <summary>
		/// This type's share of the total of chance × localChance, set by NormalizeChances.
		/// </summary>
		float normalizedChance;
		/// <summary>
		/// Runtime multiplier on chance, changed by name through SetLocalChance.
		/// </summary>
		public float localChance = 1;
		/// <summary>
		/// -1 means no per-type limit.
		/// </summary>
		public int maxBalls = -1;
	
		public float GetNormalizedChance() {return normalizedChance;}
		public void SetNormalizedChance(float iNormalizedChance) {normalizedChance = iNormalizedChance;}
	}

	public string[] avoidableTags;
	public int maxBalls = 100;
 
	//Spawning Data
	public float initialBallAppearTime = 3;
	public float finalBallAppearTime = 3;
	
	public float minBallAppearTime = 0.25f;
	public bool randomAppearTime = false;
 
	public float initialToFinalTime;
	
	public BallInfo[] ballInfo;
 
	//Spawning Points
	public Transform[] ballSpawnPoint;
 
	void Start ()
	{
		NormalizeChances();
	}
 
	void Update () 
	{
		time += Time.deltaTime;
		// Clamped so the interpolation factor below never exceeds 1.
		currentInitialToFinalTime = Mathf.Min(currentInitialToFinalTime + Time.deltaTime, initialToFinalTime);
		
		if (nextSpawnTime <= time && NumBalls() < maxBalls)
		{
			//Find spawn point with the approapiate weights
			Transform spawnTransform = GetSpawnPoint();
			// Without a spawn point the frame is skipped and nothing is scheduled, so the check
			// repeats next frame.
			if (spawnTransform == null) {return;}
			
			float value = UnityEngine.Random.value;
			// Walks down from 1. With chances 0.5, 0.3 and 0.2, value 0.6 meets 0.5 at type 0,
			// while 0.3 passes 0.5 and meets 0.2 at type 1. A type at its maxBalls limit hands the
			// pick to the next type in the array.
			float runningChance = 1;
			
			for (int i = 0; i < ballInfo.Length; ++i)
			{
				runningChance -= ballInfo[i].GetNormalizedChance();
				
				if (value >= runningChance)
				{
					if (ballInfo[i].maxBalls == -1 || NumBalls(ballInfo[i].prefab.tag) < ballInfo[i].maxBalls)
					{
						Instantiate(ballInfo[i].prefab, spawnTransform.position, ballInfo[i].prefab.transform.rotation);
						break;
					}
				}
			}
			
			if (randomAppearTime)
			{
				nextSpawnTime = time + UnityEngine.Random.Range(initialBallAppearTime, finalBallAppearTime);
			}
			else 
			{
				// Example: initial 3, final 1 and initialToFinalTime 10 give a 2-second gap at 5
				// seconds in; a zero duration uses the final value at once.
				nextSpawnTime = time + Mathf.Lerp(initialBallAppearTime, finalBallAppearTime, (initialToFinalTime == 0 ? 1 : currentInitialToFinalTime / initialToFinalTime)); 
			}
		}
	}
	
	int NumBalls()
	{
		int numBalls = 0;
		var countedTags = new System.Collections.Generic.HashSet<string>();
		foreach (var info in ballInfo)
		{
			// A tag that several types share is counted once.
			if (!countedTags.Add(info.prefab.tag)) { continue; }
			foreach (var go in GameObject.FindGameObjectsWithTag(info.prefab.tag)) {
				// Only root-level objects count as balls, here and in the other tag searches.
				if (go.transform.parent == null) { numBalls++; }
			}
		}
		
		return numBalls;
	}
	
	int NumBalls(string iTag)
	{
		int numBalls = 0;
		foreach (var info in ballInfo)
		{
			if (info.prefab.tag == iTag)
			{
				foreach (var go in GameObject.FindGameObjectsWithTag(info.prefab.tag)) {
					if (go.transform.parent == null) { numBalls++; }
				}
				// Stops at the first matching type, so a tag shared by several types is counted
				// once.
				break;
			}
		}
		
		return numBalls;
	}
	
	public void ClearBalls()
	{
		foreach (var info in ballInfo)
		{
			foreach (var go in GameObject.FindGameObjectsWithTag(info.prefab.tag)) {
				if (go.transform.parent == null) { Destroy(go); }
			}
		}
        
        // Resets the timers, so spawning restarts immediately from the initial interval.
        Reset();
	}
 
	void NormalizeChances()
	{
		float newTotalSum = 0;
		foreach (var info in ballInfo)
		{
			newTotalSum += (info.chance * info.localChance);
		}
		
		foreach (var info in ballInfo)
		{
			// Example: chances 2 and 1 with localChance 1 and 0.5 give weights 2 and 0.5,
			// normalized to 0.8 and 0.2.
			info.SetNormalizedChance((info.chance * info.localChance) / newTotalSum);
		}
	}
	
	public void SetLocalChance(string iBallName, float iNewLocalChance)
	{
		foreach (var info in ballInfo)
		{
			if (info.name == iBallName) info.localChance = iNewLocalChance;
		}
		
		NormalizeChances();
	}
    
	public void Reset()
	{
        currentInitialToFinalTime = 0;
		nextSpawnTime = 0;
		time = 0;
	}
 
	float GetMinimumDistanceToSpawnPoint(Vector3 iSpawnPoint)
	{
		// This start value acts as the distance when nothing is found, so empty surroundings make
		// a point very likely.
		float minDistance = 100000;
		foreach (var info in ballInfo)
		{
			foreach (var go in GameObject.FindGameObjectsWithTag(info.prefab.tag)) {
				if (go.transform.parent == null) { 
					float dist = Vector3.Distance(iSpawnPoint, go.transform.position);
					if (dist <= minDistance) {
			        	minDistance = dist;
			        }
				}
			}
		}
        
        foreach (var tag in avoidableTags)
        {
            foreach (GameObject go in GameObject.FindGameObjectsWithTag(tag)) {
               float dist = Vector3.Distance(iSpawnPoint, go.transform.position);
               if (dist <= minDistance) {
		        	minDistance = dist;
		        }
            }
        }
        
        return minDistance;
	}
	
	float[] GetNormalizedSpawnPointChance()
	{
		if (ballSpawnPoint.Length == 0) { return null; }
		
		float[] spawnPointChance = new float[ballSpawnPoint.Length];
		
		for (int i = 0; i < ballSpawnPoint.Length; ++i)
		{
			// The fourth power strongly favours far points: distances 1 and 2 give weights 1 and
			// 16, about 6% and 94%.
			spawnPointChance[i] = Mathf.Pow(GetMinimumDistanceToSpawnPoint(ballSpawnPoint[i].position), 4);
		}
		
		float newSum = 0;
		foreach (var chance in spawnPointChance)
		{
			newSum += chance;
		}
		
		for (int i = 0; i < spawnPointChance.Length; ++i)
		{
			spawnPointChance[i] /= newSum;
		}
		
		return spawnPointChance;
	}
	
	Transform GetSpawnPoint()
	{
		float value = UnityEngine.Random.value;
		float[] normalizedSpawnPointChances = GetNormalizedSpawnPointChance();
		
		float runningSum = 0;
		if (normalizedSpawnPointChances == null) { return null; }
		
		for (int i = 0; i < normalizedSpawnPointChances.Length; ++ i)
		{
			runningSum += normalizedSpawnPointChances[i];
			// The runningSum check keeps a leading zero-weight point from being picked when value
			// is 0.
			if (value <= runningSum && runningSum != 0) { return ballSpawnPoint[i]; }
		}
		// Reached when no cumulative sum reaches value; Update then skips this frame.
		return null;
	}
}
